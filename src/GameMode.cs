/*
 * Tracks the current and best score for one game mode and raises an event on each change. A new
 * best score is saved at once through StorageManager, under a key that subclasses choose.
 */
using System;

public class GameMode
{
    public GameMode(int id, string name)
    {
        this.Id = id;
        this.Name = name;
        BestScore = StorageManager.LoadInt(KEY_BEST_SCORE, 0);
    }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public int Score { get; private set; }
    public int BestScore { get; private set; }

    public event Action<int> UpdateScoreHandler;
    public event Action<int> UpdateBestScoreHandler;

    /// <summary>
    /// Subclasses override this to name the storage key used to load and save the best score.
    /// </summary>
    protected virtual string KEY_BEST_SCORE
    {
        get { return null; }
    }

    public void ResetScore()
    {
        Score = 0;
        OnUpdateScore(Score);
    }

    public void AddScore(int score)
    {
        Score += score;
        OnUpdateScore(Score);

        // Example: with best 10 and score 8, AddScore(5) gives 13, which becomes the new best and
        // is saved; lowering the score never touches the best.
        if (Score > BestScore)
        {
            BestScore = Score;
            OnUpdateBestScore(BestScore);
            SaveBestScoreLocal();
        }
    }

    protected virtual void OnUpdateScore(int score)
    {
        if (UpdateScoreHandler != null)
            UpdateScoreHandler(score);
    }

    protected virtual void OnUpdateBestScore(int score)
    {
        if (UpdateBestScoreHandler != null)
            UpdateBestScoreHandler(score);
    }

    private void SaveBestScoreLocal()
    {
        StorageManager.Save(KEY_BEST_SCORE, BestScore);
    }
}
