/*
 * Serializable tween settings for NumberUI: isChange turns tweening on, time is its length in
 * seconds.
 */
using System;

[Serializable]
public class NumberChange
{
	public bool isChange;
	public float time;
}
