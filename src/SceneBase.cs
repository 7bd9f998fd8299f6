/*
 * Base for scene scripts: Awake reports a screen hit named after the GameObject and subscribes to
 * the scene-loaded event, which switches root on when it is set.
 */
using SA.Analytics.Google;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class SceneBase : MonoBehaviour
{
 public GameObject root;
 public virtual void Awake()
 {
  SA.Analytics.Google.Manager.Client.SendScreenHit("Screen : " + this.gameObject.name);
  EventManager.AddListener(Kiwi_Scene.EVENT.SceneLoaded, SceneLoaded);
 }

 void SceneLoaded()
 {
  if (root != null)
  {
   root.SetActive(true);
  }
 }

 public virtual void OnEnable()
 {
  // Without a Kiwi_Scene instance, the scene named SceneManager is loaded instead.
  if (Kiwi_Scene.Instance == null)
  {
   SceneManager.LoadScene("SceneManager");
   return;
  }
 }

	public virtual void OnDisable()
 {
 }

}
