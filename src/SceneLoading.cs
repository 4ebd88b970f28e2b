using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene named _level once _delay seconds have passed, either directly or asynchronously
/// with progress.
/// </summary>
public class SceneLoading : MonoBehaviour
{
    [SerializeField] private float _delay;
    [SerializeField] private string _level;
    [SerializeField] private bool _coroutine;
    
    private float _progress;
    private float _time;
    private bool _loading;

    public float Progress => _progress;

    private void Update()
    {
        _time += Time.deltaTime;
        // _loading makes the load start only once even though Update keeps running.
        if (_delay - _time < 0 && !_loading)
        {
            _loading = true;
            if (_coroutine)
            {
                StartCoroutine(Loading());
            }
            else
            {
                SceneManager.LoadScene(_level);
            }
        }
    }
    
    private IEnumerator Loading()
    {
        _progress = 0;
        var operation = SceneManager.LoadSceneAsync(_level);
        operation.allowSceneActivation = false;
        // With activation held back, Unity stops progress at 0.9, so the loop ends there and then
        // activation is allowed; Max keeps Progress from going down.
        while (operation.progress < 0.9f)
        {
            _progress = Mathf.Max(operation.progress, _progress);
            yield return new WaitForEndOfFrame();
        }

        operation.allowSceneActivation = true;
    }
}
