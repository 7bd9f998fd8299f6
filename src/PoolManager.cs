/*
 * Keeps a list of prefab instances and hands them out again instead of creating new ones. Each
 * created object gets a PoolObject that records its original local scale and whether it is handed
 * out. GetObject returns the first free one and creates another only when none fits. DeActive
 * frees an object by hiding it and moving it back under the pool. With isOnePrefab off, SetPrefab
 * picks the prefab from prefabList by name, and only free objects with that name are reused. Awake
 * fills the pool with firstCount free objects.
 */
using System;
using UnityEngine;

/// <summary>
/// 오브젝트 풀
/// </summary>
public class PoolManager : MonoBehaviour
{
    // 생성할 오브젝트
    public GameObject prefabs;
	public Transform parent;
	/// <summary>
	/// Number of free objects Awake creates up front.
	/// </summary>
	public int firstCount;

    // 여러종류의 오브젝트가 있을 경우
    public bool isOnePrefab = true;
    /// <summary>
    /// Read only by SetPrefab when choosing prefabs by name.
    /// </summary>
    public System.Collections.Generic.List<GameObject> prefabList = new System.Collections.Generic.List<GameObject>();

    // 생성된 오브젝트 리스트
    private System.Collections.Generic.List<GameObject> list = new System.Collections.Generic.List<GameObject>();
	
	public void Initialize()
	{
		// 초기 개수만큼 생성
		for (int i = 0;i < firstCount;i ++)
		{
			// New objects start hidden and free; if prefabs is null, CreateObject returns null,
			// which DeActive ignores because null is not in list.
			DeActive(CreateObject());
		}
	}
	
	// Awake
	void Awake()
	{
        Initialize();
	}
	
	public System.Collections.Generic.List<GameObject> GetList()
	{
		return list;
	}

    public System.Collections.Generic.List<GameObject> GetActiveList()
    {
        System.Collections.Generic.List<GameObject> result = new System.Collections.Generic.List<GameObject>();
        for(int i=0; i<list.Count; i++)
        {
            // isActive means handed out, which includes objects GetObject left hidden.
            if (list[i].GetComponent<PoolObject>().isActive)
            {
                result.Add(list[i]);
            }
        }

        return result;
    }
	
	// 오브젝트 풀 카운트
	public int GetCount(bool isActive = false)
	{
		if (!isActive)
		{
			return list.Count;
		}
		
		int activeCount = 0;
        for (int i=0; i<list.Count; i++)
        {
			// Adds a PoolObject if one is missing, then counts handed-out objects.
			PoolObject poolObject = NGUITools.AddMissingComponent<PoolObject>(list[i]);
			if(poolObject.isActive)
			{
				activeCount ++;
			}
		}
		return activeCount;
	}


	public void SetPrefab(string name)
	{
		// First prefab with that name wins; an unknown name keeps the current prefab.
		GameObject findGameObject = prefabList.Find((GameObject GameObject) => { return GameObject.name == name; });
        if(findGameObject!=null)
        {
            prefabs = findGameObject;
        }
	}
	
	/// <summary>
	/// 오브젝트 생성
	/// </summary>
	/// <returns></returns>
	public GameObject GetObject(bool isActive = true)
	{
		if (parent == null)
		{
			parent = gameObject.transform;
		}

        // 생성
        for (int i=0; i<list.Count; i++)
        {
            PoolObject po = NGUITools.AddMissingComponent<PoolObject>(list[i]);
			if (po != null)
			{
				// Every object scanned is moved under parent, before its free flag is checked.
				po.transform.parent = parent;
                if (po.isActive == false)
                {
                    if (isOnePrefab)
                    {
                        Active(po.gameObject, isActive);
                        return po.gameObject;
                    }
                    else
                    {
                        // Names match because CreateObject names each clone after its prefab.
                        if (prefabs.name == po.gameObject.name)
                        {
                            Active(po.gameObject, isActive);
                            return po.gameObject;
                        }
                    }
                }
            }
        }

        // empty인 오브젝트가 없으면 새로 생성한다.
        GameObject newObject =  CreateObject();
        // If prefabs is null, CreateObject returns null, Active ignores it and null is returned.
        Active(newObject, isActive);
        return newObject;
	}
	
	/// <summary>
	/// 생성
	/// </summary>
	/// <returns></returns>
	private GameObject CreateObject()
	{
		if (parent == null)
		{
			parent = gameObject.transform;
		}

        // 지정된 오브젝트가 없으면 생성하지 않음
        if ( prefabs == null )
        {
            return null;
        }

        // 직접 생성
        GameObject newObject = (GameObject)GameObject.Instantiate(prefabs);
        // Drops the "(Clone)" suffix Instantiate adds, so GetObject's name match works.
        newObject.name = prefabs.name;

		PoolObject poolobject = NGUITools.AddMissingComponent<PoolObject>(newObject);
		poolobject.scale = newObject.transform.localScale;
		
		if(parent != null)
		{
			newObject.transform.parent = parent;
			// Setting transform.parent keeps world scale, which changes localScale; the recorded
			// scale is restored.
			newObject.transform.localScale = poolobject.scale;
		}
		
		list.Add(newObject);
		
		return newObject;
	}
	
	/// <summary>
	/// 인덱스로 활성화
	/// </summary>
	/// <param name="i"></param>
	public void Active(int i)
	{
		if (list[i]!=null)
		{
			Active(list[i]);
		}
	}
	
	/// <summary>
	/// 활성화시킴
	/// </summary>
	/// <param name="go"></param>
	public void Active(GameObject go, bool isActive = true)
	{
		// 다른 스크롭인 경우 처리하지 않음
		if (!list.Contains(go))
		{
			return;
		}
		
		// 활성화
		go.transform.parent = parent;

		PoolObject poolObject = NGUITools.AddMissingComponent<PoolObject>(go);
        go.transform.localScale = poolObject.scale;
        // Marked as handed out even when isActive is false and the object stays hidden.
        poolObject.isActive = true;
		go.SetActive(isActive);
	}
	
	/// <summary>
	/// 비활성화
	/// </summary>
	/// <param name="i"></param>
	public void DeActive(int i)
	{
		if (list[i]!=null)
		{
			DeActive(list[i]);
		}
	}
	
	public void DeActiveAll()
	{
		for (int i=0; i<list.Count; i++)
		{
			if (list[i]!=null)
			{
				DeActive(i);
			}
		}
	}
	
	/// <summary>
	/// 비활성화
	/// </summary>
	/// <param name="go"></param>
	public void DeActive(GameObject go)
	{
		if (list.Contains(go))
		{
			// DeActive
			go.SetActive(false);
			// Free objects sit under the pool's own transform, not parent, until Active moves them
			// back.
			go.transform.parent = gameObject.transform;
			
			go.GetComponent<PoolObject>().isActive = false;
		}
	}
}
