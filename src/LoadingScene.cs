/*
 * Shows a fill bar while the named scene loads in the background and holds activation until the
 * load is ready. Start begins a coroutine that waits the initial delay, starts the async load with
 * activation off and raises the fill as progress grows. Once ready it fills the bar, waits the
 * second delay, raises LoadingSceneCompleteHandler and either activates the scene itself or leaves
 * that to NextScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LoadingScene : MonoBehaviour
{
    [SerializeField]
    private string _sceneName;
    [SerializeField]
    private Image _PercentImage;

    private AsyncOperation _async;
    private float _percent;

    [SerializeField]
    private bool _autoNextScene = true;
    [SerializeField]
    private float _beginTimeDelay = 1;
    [SerializeField]
    private float _nextSceneTimeDelay = 1;

    public event Action LoadingSceneCompleteHandler;

    private float Percent
    {
        get
        {
            return _percent;
        }
        set
        {
            _percent = value;
            // Every write also sets the image fill, so _PercentImage must be assigned before Start
            // runs.
            _PercentImage.fillAmount = value;
        }
    }

    public void NextScene()
    {
        // Percent is exactly 1 only after the ready branch below has set it, so calls before then
        // do nothing.
        if (Percent == 1f)
        {
            _async.allowSceneActivation = true;
        }
    }

    void Start()
    {
        Percent = 0;

        Application.targetFrameRate = 60;

        StartCoroutine(ThreadLoadALevel(_sceneName));
    }

    IEnumerator ThreadLoadALevel(string levelName)
    {
        yield return new WaitForSeconds(_beginTimeDelay);

        _async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName);
        _async.allowSceneActivation = false;
        while (!_async.isDone)
        {
            yield return null;

            // Only increases are applied, so the bar never moves backwards.
            if (_async.progress > Percent)
            {
                Percent = _async.progress;
            }

            // Async loading stalls at 0.9 while activation is off, so this is the ready signal;
            // the completion event fires once: with auto activation off, the loop ends here and
            // NextScene lets the load finish.
            if (_async.progress >= 0.9f && !_async.allowSceneActivation)
            {
                Percent = 1f;
                yield return new WaitForSeconds(_nextSceneTimeDelay);
                OnLoadingSceneComplete();

                if (_autoNextScene)
                {
                    _async.allowSceneActivation = true;
                }
                else
                {
                    yield break;
                }
            }
        }
    }

    protected virtual void OnLoadingSceneComplete()
    {
        if (LoadingSceneCompleteHandler != null)
        {
            LoadingSceneCompleteHandler();
        }
    }
}
