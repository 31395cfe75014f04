/*
 * Builds the game scene's objects in code and wires them together. Build makes a stadium root with
 * the pitch, a goal at GoalZ and three typed triggers under the goal. It picks the environment
 * component from the stadium number, then creates the controller, shadows, audio, level, cameras,
 * uniforms and a hidden loader. It ends by storing all of them, together with prefabs from the
 * helper methods, in the fields of a new Initializator. Each helper creates one prefab or part,
 * attaches its component and fills that component's references before returning it. Nothing is
 * returned, and Initializator's fields are where the built objects come together.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StadiumLayout
{
	/// <summary>
	/// Stadium number that gets UrbanEnvElement with a fence; every other value, including ones
	/// past the stadium count, gets StadiumEnvElement.
	/// </summary>
	const int UrbanStadium = 3;
	/// <summary>
	/// Local z of the goal, the Level object and the keeper, so the three sit the same distance
	/// along z from their parents' origins.
	/// </summary>
	const float GoalZ = 11f;

	public static void Build(int stadiumNum)
	{
		Transform stadium = Layout.Obj("Stadium", null).transform;
		Layout.Quad("Pitch", stadium);
		GameObject goal = Layout.Quad("Goal", stadium);
		goal.transform.localPosition = new Vector3(0f, 0f, GoalZ);
		// Net is kept because Initializator receives it as goalContact at the end; Gate and Miss
		// are not referenced again here and hang under the goal so they follow its position.
		GameObject net = Trigger("Net", goal.transform, GameTrigger.Type.Goal);
		Trigger("Gate", goal.transform, GameTrigger.Type.Gate);
		Trigger("Miss", goal.transform, GameTrigger.Type.Miss);

		// Declared as the common base so the component from either branch can go into
		// init.stadiumEnvElement.
		VariableEnvElement env;
		if (stadiumNum == UrbanStadium)
		{
			UrbanEnvElement urban = stadium.gameObject.AddComponent<UrbanEnvElement>();
			urban.fenceRenderer = Layout.Quad("Fence", stadium).GetComponent<Renderer>();
			env = urban;
		}
		else
		{
			StadiumEnvElement element = stadium.gameObject.AddComponent<StadiumEnvElement>();
			element.goalRenderer = goal.GetComponent<Renderer>();
			// withNetMaterial is GoalFrame then GoalNet, withoutNetMaterial is GoalFrame alone;
			// Layout.Mat is called afresh for GoalFrame in each array.
			element.withNetMaterial = new Material[] { Layout.Mat("GoalFrame"), Layout.Mat("GoalNet") };
			element.withoutNetMaterial = new Material[] { Layout.Mat("GoalFrame") };
			env = element;
		}

		GameObject control = Layout.Obj("_GameController", null);
		ShadowController shadows = Layout.Add<ShadowController>("Shadows", control.transform);
		shadows.shadowedObjects = new List<Transform>();
		shadows.shadows = new List<Transform>();
		shadows.ballShadow = Layout.PrefabQuad("BallShadow");
		shadows.playerShadow = Layout.PrefabQuad("PlayerShadow");

		AudioControl audio = Layout.Add<AudioControl>("Audio", null);
		audio.kick = Layout.Add<AudioSource>("Kick", audio.transform);
		audio.whistle = Layout.Add<AudioSource>("Whistle", audio.transform);
		audio.save = Layout.Add<AudioSource>("Save", audio.transform);
		audio.gateHit = Layout.Add<AudioSource>("GateHit", audio.transform);
		audio.ambient = Layout.Add<AudioSource>("Ambient", audio.transform);

		GameObject level = Layout.Obj("Level", null);
		level.transform.localPosition = new Vector3(0f, 0f, GoalZ);

		Transform camRoot = Layout.Obj("Cameras", null).transform;
		// GameSceneCameras and Uniforms are made with new rather than added as components, then
		// filled here and handed to Initializator below.
		GameSceneCameras cams = new GameSceneCameras();
		cams.shooterCam = Layout.Add<Camera>("ShooterCam", camRoot);
		cams.shooterCamAnim = cams.shooterCam.gameObject.AddComponent<Animation>();
		cams.keeperCam = Layout.Add<Camera>("KeeperCam", camRoot);
		cams.coinFlipCam = Layout.Add<Camera>("CoinFlipCam", camRoot);
		cams.matchResultsCam = Layout.Add<Camera>("MatchResultsCam", camRoot);
		cams.stadiumCam = Layout.Add<Camera>("StadiumCam", camRoot);
		cams.challengeCam = Layout.Add<Camera>("ChallengeCam", camRoot);

		// Filled before the Initializator block because resultsMat and the two player materials
		// are also passed into ResultsModels and SceneAssets.
		Uniforms uniforms = new Uniforms();
		uniforms.resultsMat = Layout.Mat("Results");
		uniforms.shooterMat = Layout.Mat("ShooterUniform");
		uniforms.keeperMat = Layout.Mat("KeeperUniform");

		LoaderScene loader = Layout.Add<LoaderScene>("LoaderScene", null);
		Layout.Text("Loading", loader.transform, "Loading...");
		loader.gameObject.SetActive(false);

		Initializator init = Layout.Add<Initializator>("Initializator", null);
		init.controlObject = control;
		init.levelObject = level;
		init.resultsModelsPrefab = ResultsModels(uniforms.resultsMat);
		init.gameSceneAssetsPrefab = SceneAssets(uniforms);
		init.coinFlipModelsPrefab = CoinFlipModels();
		init.uiChallengePrefab = ChallengeLayout.UI();
		init.uiPenaltyPrefab = PenaltyUILayout.Build();
		init.resultsModelsAnchor = Layout.Obj("ResultsModelsAnchor", stadium).transform;
		init.coinFlipAnchor = Layout.Obj("CoinFlipAnchor", stadium).transform;
		init.shield = ChallengeLayout.Shield();
		init.box = ChallengeLayout.Box();
		init.can = ChallengeLayout.Can();
		init.booster = ChallengeLayout.Booster();
		init.cams = cams;
		init.uniforms = uniforms;
		init.ballMats = new Material[] { Layout.Mat("BallPlayer"), Layout.Mat("BallOpponent") };
		init.audioControl = audio;
		init.stadiumEnvElement = env;
		init.goalContact = net;
		init.shadowController = shadows;
		init.fingerPrefab = Layout.PrefabQuad("Finger");
		init.fadeForTutorialPrefab = Layout.Prefab("TutorialFade");
		// Added after the assignment but still part of the stored prefab, since
		// init.fadeForTutorialPrefab refers to this same GameObject.
		Layout.Quad("Shadow", init.fadeForTutorialPrefab.transform);
		init.loaderScene = loader;
	}

	/// <summary>
	/// Returns the new GameObject so a caller can keep it, as Build does for the Net trigger.
	/// </summary>
	static GameObject Trigger(string name, Transform parent, GameTrigger.Type type)
	{
		GameObject go = Layout.Obj(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<GameTrigger>().type = type;
		return go;
	}

	static GameObject ResultsModels(Material resultsMat)
	{
		GameObject prefab = Layout.Prefab("ResultsModels");
		ResultsModels models = prefab.AddComponent<ResultsModels>();
		models.wonModels = Layout.Quad("Won", prefab.transform);
		models.lostModels = Layout.Quad("Lost", prefab.transform);
		models.wonModels.GetComponent<Renderer>().material = resultsMat;
		models.lostModels.GetComponent<Renderer>().material = resultsMat;
		models.opponentLeftNotice = Layout.Text("OpponentLeft", prefab.transform, "Opponent left the match");
		return prefab;
	}

	static GameObject SceneAssets(Uniforms uniforms)
	{
		GameObject prefab = Layout.Prefab("GameSceneAssets");
		GameSceneAssets assets = prefab.AddComponent<GameSceneAssets>();
		assets.ball = Ball("Ball", prefab.transform);
		assets.ballOpponent = Ball("BallOpponent", prefab.transform);

		assets.keeper = Layout.Add<Keeper>("Keeper", prefab.transform);
		assets.keeper.transform.localPosition = new Vector3(0f, 0f, GoalZ);
		// NameToLayer gives -1 when no Keeper layer is defined, and Unity rejects a layer outside
		// 0 to 31, so the project's layers must include Keeper.
		assets.keeper.gameObject.layer = LayerMask.NameToLayer("Keeper");
		assets.keeper.gameObject.AddComponent<BoxCollider>();
		assets.keeper.gameObject.AddComponent<GameTrigger>().type = GameTrigger.Type.Keeper;
		assets.keeper.hips = Player("Hips", assets.keeper.transform, uniforms.keeperMat);

		assets.shooter = Layout.Add<Shooter>("Shooter", prefab.transform);
		assets.shooter.transform.localPosition = new Vector3(-1f, 0f, -1.5f);
		assets.shooter.anim = assets.shooter.gameObject.AddComponent<Animation>();
		assets.shooter.hips = Player("Hips", assets.shooter.transform, uniforms.shooterMat);
		return prefab;
	}

	/// <summary>
	/// Shared by both balls, which differ only by name: each is a quad raised 0.11 above its parent
	/// with a sphere collider, rigidbody and trail renderer.
	/// </summary>
	static Ball Ball(string name, Transform parent)
	{
		GameObject go = Layout.Quad(name, parent);
		go.transform.localPosition = new Vector3(0f, 0.11f, 0f);
		go.AddComponent<SphereCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<TrailRenderer>();
		return go.AddComponent<Ball>();
	}

	static Transform Player(string name, Transform parent, Material uniform)
	{
		GameObject hips = Layout.Quad(name, parent);
		hips.transform.localPosition = new Vector3(0f, 1f, 0f);
		hips.GetComponent<Renderer>().material = uniform;
		return hips.transform;
	}

	/// <summary>
	/// The captain quads are not stored; CoinFlipModels keeps only their two materials. The referee
	/// gets both an Animator and an Animation, and only the Animation is stored as coinFlipAnim.
	/// </summary>
	static GameObject CoinFlipModels()
	{
		GameObject prefab = Layout.Prefab("CoinFlipModels");
		CoinFlipModels models = prefab.AddComponent<CoinFlipModels>();
		models.coinFlipPlayerMat = Layout.Mat("CoinFlipPlayer");
		models.coinFlipOpponentMat = Layout.Mat("CoinFlipOpponent");
		Layout.Quad("PlayerCaptain", prefab.transform).GetComponent<Renderer>().material = models.coinFlipPlayerMat;
		Layout.Quad("OpponentCaptain", prefab.transform).GetComponent<Renderer>().material = models.coinFlipOpponentMat;
		models.refereeAnim = Layout.Add<CoinFlipAnim>("Referee", prefab.transform);
		models.refereeAnim.gameObject.AddComponent<Animator>();
		models.refereeAnim.coinFlipAnim = models.refereeAnim.gameObject.AddComponent<Animation>();
		return prefab;
	}
}
