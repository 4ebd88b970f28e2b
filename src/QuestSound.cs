/*
 * Plays its serialized clip through the injected AudioPlayer each time PlaySound is called.
 */
using Common;
using UnityEngine;
using Zenject;

public class QuestSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip _clip;
    
    [Inject]
    private AudioPlayer _source;

    public void PlaySound()
    {
        _source.Play(_clip);
    }
}
