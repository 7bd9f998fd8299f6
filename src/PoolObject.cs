using UnityEngine;


    /// <summary>
    /// 오브젝트 풀에 사용하는 오브젝트
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        // 활성화 여부
        private bool _isActive = false;
        /// <summary>
        /// The local scale recorded when the object was created, put back every time the object is
        /// activated.
        /// </summary>
        public Vector3 scale;

        public bool isActive
        {
            set { _isActive = value; }
            get { return _isActive; }
        }
    }
