/*
 * Shows a full-screen splash image. Once Time.time passes three seconds, each Update calls
 * InitializeAddHandler.StartSkipFullAdd with the Start position and MainMenu, and sets the game
 * scene to SoundPopup.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
    private Texture2D _mTextureBg;
    private Rect _mRectBg;

    private void Start()
    {
        _mTextureBg = Resources.Load("Splash/SPLASH") as Texture2D;
        _mRectBg = new Rect(0, 0, Screen.width, Screen.height);

    }

    private void Update()
    {
        if (Time.time > 3.0f)
        {
            InitializeAddHandler.StartSkipFullAdd(InitializeAddHandler.AddPosition.Start, "MainMenu");
            GameModel._GameScene = GameModel.GameScene.SoundPopup;
        }
    }

    private void OnGUI()
    {
        GUI.DrawTexture(_mRectBg, _mTextureBg);
    }
}
