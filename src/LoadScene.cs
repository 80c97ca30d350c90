/*
 * On start, passes the serialized scene name to LoadSceneManager.Load in single mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    [SerializeField]
    private string _name;

    void Start()
    {
        LoadSceneManager.Load(_name, LoadSceneMode.Single, null);
    }
}
