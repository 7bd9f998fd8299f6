using System.Collections.Generic;

public class Defines
{
	public static float timeScale = 1.0f;

	/// <summary>
	/// A new list with the same items in random order.
	/// </summary>
	public static List<T> ShuffleList<T>(List<T> list)
	{
		List<T> result = new List<T>(list);
		for (int i = result.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T item = result[i];
			result[i] = result[j];
			result[j] = item;
		}
		return result;
	}
}
