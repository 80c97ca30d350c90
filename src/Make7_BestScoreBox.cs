/*
 * Shows the stored best score of the game mode picked by the serialized id, once, when the view
 * initializes.
 */
using UnityEngine;

public class Make7_BestScoreBox : BaseView 
{
    [SerializeField]
    private Make7_GameMode.Make7_GameModeId _id;

    [SerializeField]
    private ValueBox _score;

    protected override void OnInit()
    {
        base.OnInit();

        Make7_GameMode gameMode = Make7_GameManager.Instance.GetGameMode(_id);
        _score.UpdateValue(gameMode.BestScore);
    }
}
