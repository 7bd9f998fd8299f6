// Stand-in for Unity's engine (UnityEngine): UnityEngine.UI.Image on a RectTransform.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Image : MonoBehaviour
	{
		public Texture texture;   // what the stand-in shows (e.g. a recorded clip)
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
