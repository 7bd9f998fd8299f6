// Stand-in for Unity's engine (UnityEngine): Time (scaled and unscaled frame time, fixed step).
namespace UnityEngine
{
	public static class Time
	{
		internal static double t, ut, ft;     // scaled, unscaled and fixed time
		internal static float dt, udt;
		internal static bool inFixed;
		internal static int frames;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;
		public static float time { get { return (float)(inFixed ? ft : t); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
		public static float unscaledDeltaTime { get { return udt; } }
		internal static void Reset() { t = ut = ft = 0; dt = udt = 0; inFixed = false; frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}
}
