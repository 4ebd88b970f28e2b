/*
 * Counts down a delay in Update, then starts a coroutine once that fades the sprite from
 * transparent to white while playing the scream clip. If _playBackwards is set, the coroutine
 * waits for the fade-in plus 0.3 s, fades the sprite back to transparent, and only then invokes
 * the event. Without _playBackwards the event is never invoked. _activated stops the coroutine
 * from starting a second time.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Obneria.Components
{
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(AudioSource))]
    public class Screamer : MonoBehaviour
    {
        [SerializeField]
        private float _delay;
        
        [SerializeField]
        private AudioClip _scream;

        [SerializeField, Header("Fade Settings")]
        private bool _playBackwards;
        
        [SerializeField]
        private float _fadeIn;
        
        [SerializeField]
        private float _fadeOut;
        
        [SerializeField]
        private UnityEvent _event;

        private AudioSource _audioSource;
        
        private SpriteRenderer _sprite;

        private bool _activated;

        private void Start()
        {
            _audioSource = GetComponent<AudioSource>();
            _sprite = GetComponent<SpriteRenderer>();
            _sprite.color = new Color(0,0,0,0);
        }

        private void Update()
        {
            // _delay is used up in place, so the countdown runs only once. A delay of zero or less
            // starts the screamer on the first frame.
            if (_delay > 0)
            {
                _delay -= Time.deltaTime;
                return;
            }

            if (_activated)
            {
                return;
            }
            
            StartCoroutine(ActivateScreamer());
            _activated = true;
        }

        private IEnumerator ActivateScreamer()
        {
            _sprite.DOColor(new Color(1, 1, 1, 1), _fadeIn);
            _audioSource.PlayOneShot(_scream);

            // The wait covers the fade-in length, and the next line adds a fixed 0.3 s hold at
            // full opacity.
            yield return new WaitForSeconds(_fadeIn);
            yield return new WaitForSeconds(0.3f);
            
            if (!_playBackwards)
            {
                yield break;
            }

            _sprite.DOColor(new Color(0, 0, 0, 0), _fadeOut);

            yield return new WaitForSeconds(_fadeOut);
            
            _event.Invoke();
        }
    }
}
