/*
 * Plays the audioName clip through AudioController on enable, except when world x is exactly 1000,
 * the shared isPlay flag is false, or the name is empty.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
 public static bool isPlay = false;
 public string audioName;

 void OnEnable()
 {
  if (transform.position.x == 1000)
  {
   return;
  }

  if (isPlay == false)
  {
   return;
  }

  if (string.IsNullOrEmpty(audioName))
  {
   return;
  }

  AudioController.Play(audioName);
 }

 /// <summary>
 /// Uses its argument, not the audioName field.
 /// </summary>
 public void Play(string audioName)
 {
  if (string.IsNullOrEmpty(audioName))
  {
   return;
  }

  AudioController.Play(audioName);
 }
}
