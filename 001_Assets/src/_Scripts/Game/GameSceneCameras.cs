/*
 * Switches which scene camera is enabled and plays the shooter camera's animation clips, whose
 * index can be saved to a string and restored. Reset must run before any Enable call, because
 * SwitchToCam disables currentCam, and Reset is what sets it to the stadium camera.
 */
using UnityEngine;

[System.Serializable]
public class GameSceneCameras
{
	public Camera shooterCam;
    public Camera keeperCam;
    public Camera coinFlipCam;
    public Camera matchResultsCam;
    public Camera stadiumCam;
    public Camera challengeCam;
    private Camera currentCam;
   
    public Animation shooterCamAnim;

    /// <summary>
    /// Clips are picked by index, so ShooterCamPlay and StringToState accept only 0 to 2.
    /// </summary>
    private string[] anims = new string[] {"ShooterCam@MoveIn",
                                            "ShooterCam@MoveAfterShot",
                                            "ShooterCam@GateCloseup"};
    int currentAnimNum;

    public void EnableChallengeCam()
    {
        SwitchToCam(challengeCam);
    }

    public void EnableShooterCam ()
    {
        SwitchToCam (shooterCam);
    }
    
    public void EnableKeeperCam ()
    {
        SwitchToCam (keeperCam);
    }

    public void EnableMatchResultsCam()
    {
        SwitchToCam(matchResultsCam);
    }
    
    public void EnableCoinFlipCam ()
    {
        SwitchToCam (coinFlipCam);
    }

    void SwitchToCam (Camera newCam)
    {
        // Asking for the camera that is already active does nothing. The new camera is enabled
        // before the old one is disabled, so there is no frame without a camera.
        if (currentCam != newCam)
        {
            newCam.enabled = true;
            currentCam.enabled = false;
            
            currentCam = newCam;
        }
    }

   public void ShooterCamPlay(int animNum)
    {
        currentAnimNum = animNum;
        shooterCamAnim.Play(anims[currentAnimNum]);
    }

    public string StateToString()
    {
        return currentAnimNum.ToString();
    }

    /// <summary>
    /// int.Parse throws on text that is not a number. The clip is replayed only when the index
    /// changes, so applying the same state again does not restart it.
    /// </summary>
    public void StringToState(string stateString)
    {
        int num = int.Parse(stateString);
        if(currentAnimNum != num)
        {
            currentAnimNum = num;
            shooterCamAnim.Play(anims[currentAnimNum]);
        }
    }
    public void Reset()
    {
        stadiumCam.enabled = true;
        shooterCam.enabled = false;
        keeperCam.enabled = false;
        coinFlipCam.enabled = false;
        matchResultsCam.enabled = false;
        challengeCam.enabled = false;
        currentCam = stadiumCam;
    }
}
