/*
 * Lazily created, process-wide holder; AppmetricaAction fills its list with step values already
 * reported, so that each step is sent only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionList
{
    // Хранение экземпляра класса
    private static ActionList _instance = null;

    // Свойство, которое возвращает экземпляр
    public static ActionList Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ActionList();
            }
            return _instance;
        }
        // The body is empty, so assigning Instance is silently ignored.
        private set
        {

        }
    }
    public string _numberlevel;
    public List<string> _listTrueAction = new List<string>();

}
