/*
 * Reports each step value once per run through ActionList, sending it as a nested JSON Action
 * event.
 */
using UnityEngine;


public class AppmetricaAction : MonoBehaviour
{
    [SerializeField]
    private string _numbelLevel;
    [SerializeField]
    private string _numbelStep;
    [SerializeField]
    private string _nameStep;

    public void SendAction()
    {
        // The key is the step value alone, so the same step value on another level is also
        // skipped.
        if (!ActionList.Instance._listTrueAction.Contains(_numbelStep))
        {
            ActionList.Instance._listTrueAction.Add(_numbelStep);
            // Level "3", step "2" and name "jump" give {"Level_number":{"3":{"2":"jump"}}}.
            string json = "{\"Level_number\":{\"" + _numbelLevel + "\":{\"" + _numbelStep + "\":\"" + _nameStep + "\"}}}";

            Debug.Log(json);
            AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.Action, json);
        }
    }


}
