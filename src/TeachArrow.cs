/*
 * Ties the pause state to this object's pool lifetime: spawning pauses the game and hides the UI,
 * while despawning or destroying sets the game running and shows the UI again.
 */
using UnityEngine;

public class TeachArrow : MonoBehaviour
{
    void OnSpawned()
    {
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        dradevan.Tools.ConstValue.isHideUI = true;
    }
    void OnDespawned()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
        dradevan.Tools.ConstValue.isHideUI = false;
    }
    void OnDestroy()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
        dradevan.Tools.ConstValue.isHideUI = false;
    }

    void Start()
    {

    }
}
