/*
 * Builds the game scene once in Awake. It spawns the results, coin-flip and gameplay prefabs, adds
 * the controller component for the current game mode to controlObject, and links it to the UI,
 * cameras, ball, keeper and other scene pieces. Challenge modes also add a LevelController and a
 * booster, and drop the coin-flip models and goal contact. The penalty, training and tutorial
 * modes keep the coin-flip models and drop levelObject. Each branch initializes its controller
 * before unpacking the gameplay assets, and then Awake removes the anchors and this object.
 */
using UnityEngine;

public class Initializator : MonoBehaviour
{
    public GameObject controlObject;
    public GameObject levelObject;

    public GameObject resultsModelsPrefab;
    public GameObject gameSceneAssetsPrefab;
    public GameObject coinFlipModelsPrefab;

    public GameObject uiChallengePrefab;
    public GameObject uiPenaltyPrefab;
    
    public Transform resultsModelsAnchor;
    public Transform coinFlipAnchor;
    public Transform shield;
    public Transform box;
    public Transform can;
    
    public GameSceneCameras cams;
    public Uniforms uniforms;
    public Material[] ballMats;
    public AudioControl audioControl;
    public VariableEnvElement stadiumEnvElement;
	public GameObject goalContact;
	
	public ShadowController shadowController;
    public Transform booster;
	
    public Transform fingerPrefab;
	
	public GameObject fadeForTutorialPrefab;

	MatchInfo matchInfo;
    GameObject resultsObject;
    GameObject gameSceneObject;
    GameObject coinFlipModelsObject;
    GameSceneAssets gameSceneScript;

	public LoaderScene loaderScene;
    void Awake()
    {
        // When Global.matchInfo is null, MatchInfo.DebugMatch supplies a match, so setup still has
        // a game mode to switch on.
        matchInfo = Global.matchInfo != null ? Global.matchInfo : MatchInfo.DebugMatch();

        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;      // prevent screen close

        // This must run before CleanUp, because the prefabs are placed at the anchors and then
        // moved to the anchors' parents before the anchors are destroyed.
        SetupGameController();
        CleanUp();
    }

    void SetupGameController()
    {
        // Results and coin-flip models take their anchors' position and rotation. The gameplay
        // assets keep the transform stored in their prefab.
        resultsObject = Instantiate(resultsModelsPrefab, resultsModelsAnchor.position, resultsModelsAnchor.rotation) as GameObject;
        gameSceneObject = Instantiate(gameSceneAssetsPrefab);
        coinFlipModelsObject = Instantiate(coinFlipModelsPrefab, coinFlipAnchor.position, coinFlipAnchor.rotation) as GameObject;
		gameSceneScript = gameSceneObject.GetComponent<GameSceneAssets>();

        // Any game mode not listed falls back to the single-player penalty setup.
        switch (matchInfo.gameMode)
        {
            case MatchInfo.GameMode.ChallengeSP:
                ChallengeSP();
                break;
			case MatchInfo.GameMode.ChallengeMP:
                ChallengeMP();
                break;
            case MatchInfo.GameMode.PenaltySP:
                PenaltySP();
                break;
            case MatchInfo.GameMode.PenaltyMP:
                PenaltyMP();
                break;
            case MatchInfo.GameMode.Training:
                Training();
                break;
            case MatchInfo.GameMode.Tutorial:
                Tutorial();
                break;
			default:
                PenaltySP();
                break;
        }
    }

    /// <summary>
    /// Single-player challenge uses only the ball and keeper, with obstacles run by a
    /// LevelController. UnpackForChallenge destroys the shooter and the opponent ball.
    /// </summary>
    void ChallengeSP()
    {
        GameControllerChallenge control = controlObject.AddComponent<GameControllerChallenge>();

        GameObject uiObject = Instantiate(uiChallengePrefab);
        SPUIControl ui = uiObject.GetComponent<SPUIControl>();

		// LevelController is added at run time, so its box, shield and can templates and its
		// controller are assigned by hand right after.
		LevelController lc = levelObject.AddComponent<LevelController>();
		
		lc.box = box;
		lc.shield = shield;
		lc.can = can;
		lc.control = control;
		
		ui.control = control;
		ui.levelController = lc;
		
		// The swipe input and both popups send their actions to the same controller instance that
		// the UI itself uses.
		ui.swipeControl.control = control;
		ui.popup.control = control;
		
		ui.powerupPopup.control = control;
		
		ui.loaderScene = loaderScene;
		
        control.ball = gameSceneScript.ball;
        control.keeper = gameSceneScript.keeper;
        control.levelController = lc;
        control.cams = cams;
        control.resultsModels = resultsObject.GetComponent<ResultsModels>();
        control.resultsMaterial = uniforms.resultsMat;
        control.ballMats = ballMats;
        control.audioControl = audioControl;
        control.ui=ui;
		
		// Each match gets a new booster, linked both ways: the booster stores the level
		// controller's transform, and the level controller stores the booster script.
		Transform b=Instantiate(booster);
		b.name="Booster";
		
		SPBooster spBooster =b.GetComponent<SPBooster>();
		spBooster.levelController=lc.transform;
		
		lc.booster=spBooster;
		
		// The ball gets a small shadow and the keeper's hips get a large one. ShadowController
		// then keeps each shadow on the floor under its object.
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
			
        // InitMatch runs while ball and keeper are still children of the assets container; the
        // unpack call right after frees them and removes the container.
        control.InitMatch(matchInfo);
		
        gameSceneScript.UnpackForChallenge();

        // Moving the results models to the anchor's parent keeps them alive when CleanUp destroys
        // the anchor.
        resultsObject.transform.parent = resultsModelsAnchor.parent;
		// Challenge modes use neither the coin-flip models nor the goal contact object, so both
		// are removed.
		Destroy( coinFlipModelsObject);
		Destroy( goalContact);
    }

    /// <summary>
    /// This is the ChallengeSP wiring plus the opponent ball. The opponent ball gets its own
    /// controller field and shadow, and UnpackForChallengeMP keeps it.
    /// </summary>
    void ChallengeMP()
    {
        GameControllerChallengeMP control = controlObject.AddComponent<GameControllerChallengeMP>();

        GameObject uiObject = Instantiate(uiChallengePrefab);
        SPUIControl ui = uiObject.GetComponent<SPUIControl>();

		LevelController lc = levelObject.AddComponent<LevelController>();
		
		lc.box = box;
		lc.shield = shield;
		lc.can = can;
		lc.control = control;
		
		ui.control = control;
		ui.levelController = lc;
		
		ui.swipeControl.control = control;
		ui.popup.control = control;
		
		ui.powerupPopup.control = control;
		ui.loaderScene = loaderScene;
		
        control.ball = gameSceneScript.ball;
        control.ballMinion = gameSceneScript.ballOpponent;
        control.keeper = gameSceneScript.keeper;
		
        control.levelController = lc;
        control.cams = cams;
        control.resultsModels = resultsObject.GetComponent<ResultsModels>();
        control.resultsMaterial = uniforms.resultsMat;
        control.ballMats = ballMats;
        control.audioControl = audioControl;
        control.ui=ui;
		
		Transform b=Instantiate(booster);
		b.name="Booster";
		
		SPBooster spBooster =b.GetComponent<SPBooster>();
		spBooster.levelController=lc.transform;
		
		lc.booster=spBooster;
		
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.ballOpponent.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
			
        control.InitMatch(matchInfo);
		
        gameSceneScript.UnpackForChallengeMP();

        resultsObject.transform.parent = resultsModelsAnchor.parent;
		Destroy( coinFlipModelsObject);
		Destroy( goalContact);
    }


    /// <summary>
    /// Penalty setup uses the shooter, uniforms, coin-flip models and stadium element instead of a
    /// level controller, which is why levelObject is destroyed at the end.
    /// </summary>
    void PenaltySP()
    {
        GameControllerPenalty control = controlObject.AddComponent<GameControllerPenalty>();

        GameObject uiObject = Instantiate(uiPenaltyPrefab);
        UIControl ui = uiObject.GetComponent<UIControl>();
		
		ui.control = control;
		ui.swipeControl.control = control;
		ui.loaderScene = loaderScene;

		
        control.ball = gameSceneScript.ball;
        control.keeper = gameSceneScript.keeper;
        control.shooter = gameSceneScript.shooter;
        control.cams = cams;
        control.uniforms = uniforms;
        control.coinFlipModels = coinFlipModelsObject.GetComponent<CoinFlipModels>();
        control.resultsModels = resultsObject.GetComponent<ResultsModels>();
        control.resultsMaterial = uniforms.resultsMat;
        control.envElement = stadiumEnvElement;
        control.audioControl = audioControl;
		control.ui = ui;
		
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);

        // Init runs before UnpackForPenalty, so the controller takes its references while the
        // objects are still inside the assets container.
        control.Init(matchInfo);

        gameSceneScript.UnpackForPenalty();

        resultsObject.transform.parent = resultsModelsAnchor.parent;
        // The coin-flip models stay in penalty modes, so they are moved out of the anchor before
        // CleanUp destroys it.
        coinFlipModelsObject.transform.parent = coinFlipAnchor.parent;
		Destroy(levelObject);
    }
	
    /// <summary>
    /// The wiring matches PenaltySP; only the type of the added controller differs.
    /// </summary>
    void PenaltyMP()
    {
        GameControllerPenaltyMP control = controlObject.AddComponent<GameControllerPenaltyMP>();
        
        GameObject uiObject = Instantiate(uiPenaltyPrefab);
        UIControl ui = uiObject.GetComponent<UIControl>();
		
		ui.control = control;
		ui.swipeControl.control = control;
		ui.loaderScene = loaderScene;


		
        control.ball = gameSceneScript.ball;
        control.keeper = gameSceneScript.keeper;
        control.shooter = gameSceneScript.shooter;
        control.cams = cams;
        control.uniforms = uniforms;
        control.coinFlipModels = coinFlipModelsObject.GetComponent<CoinFlipModels>();
        control.resultsModels = resultsObject.GetComponent<ResultsModels>();
        control.resultsMaterial = uniforms.resultsMat;
        control.envElement = stadiumEnvElement;
        control.audioControl = audioControl;
		control.ui = ui;
		
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);

        control.Init(matchInfo);

        gameSceneScript.UnpackForPenalty();

        resultsObject.transform.parent = resultsModelsAnchor.parent;
        coinFlipModelsObject.transform.parent = coinFlipAnchor.parent;
		
		Destroy(levelObject);
    }

    /// <summary>
    /// The wiring matches PenaltySP, using GameControllerTraining as the controller.
    /// </summary>
    void Training()
    {
        GameControllerTraining control = controlObject.AddComponent<GameControllerTraining>();
        
        GameObject uiObject = Instantiate(uiPenaltyPrefab);
        UIControl ui = uiObject.GetComponent<UIControl>();
		
		ui.control = control;
		ui.swipeControl.control = control;
		ui.loaderScene = loaderScene;


		
        control.ball = gameSceneScript.ball;
        control.keeper = gameSceneScript.keeper;
        control.shooter = gameSceneScript.shooter;
        control.cams = cams;
        control.uniforms = uniforms;
        control.coinFlipModels = coinFlipModelsObject.GetComponent<CoinFlipModels>();
        control.resultsModels = resultsObject.GetComponent<ResultsModels>();
        control.resultsMaterial = uniforms.resultsMat;
        control.envElement = stadiumEnvElement;
        control.audioControl = audioControl;
		control.ui = ui;
		
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);

        control.Init(matchInfo);

        gameSceneScript.UnpackForPenalty();

        resultsObject.transform.parent = resultsModelsAnchor.parent;
        coinFlipModelsObject.transform.parent = coinFlipAnchor.parent;
		Destroy(levelObject);
    }

    /// <summary>
    /// This is the penalty wiring plus the finger and fade prefabs, which only the tutorial
    /// controller receives.
    /// </summary>
    void Tutorial()
    {
        GameControllerTutorial control = controlObject.AddComponent<GameControllerTutorial>();

        GameObject uiObject = Instantiate(uiPenaltyPrefab);
        UIControl ui = uiObject.GetComponent<UIControl>();

        ui.control = control;
        ui.swipeControl.control = control;
		ui.loaderScene = loaderScene;


        control.ball = gameSceneScript.ball;
        control.keeper = gameSceneScript.keeper;
        control.shooter = gameSceneScript.shooter;
        control.cams = cams;
        control.uniforms = uniforms;
		
        control.coinFlipModels = coinFlipModelsObject.GetComponent<CoinFlipModels>();
        control.resultsModels = resultsObject.GetComponent<ResultsModels>();
        control.resultsMaterial = uniforms.resultsMat;
        control.envElement = stadiumEnvElement;
        control.audioControl = audioControl;
        control.fingerPrefab = fingerPrefab;
        control.fadePrefab = fadeForTutorialPrefab;
		control.ui =ui;
		
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);

        control.Init(matchInfo);

        gameSceneScript.UnpackForPenalty();

        resultsObject.transform.parent = resultsModelsAnchor.parent;
        coinFlipModelsObject.transform.parent = coinFlipAnchor.parent;
        Destroy(levelObject);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the objects already moved off the anchors
    /// survive. This component is not needed after Awake, so it removes its own object.
    /// UnloadUnusedAssets then frees assets that nothing references any longer.
    /// </summary>
    void CleanUp()
    {
        Destroy(resultsModelsAnchor.gameObject);
        Destroy(coinFlipAnchor.gameObject);
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
}
