/*
 * Serializable tween settings for NumberLongUI: isChange turns tweening on, time is its length in
 * seconds.
 */
using System;


    [Serializable]
    public class NumberLongChange
    {
        public bool isChange;
        public float time;
    }
