/*
 * Gives component type T one shared instance that survives scene loads; Instance finds an existing
 * T, or else adds one to a new hidden GameObject that is not saved.
 */
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType( typeof( T ) ) as T;

				if( _instance == null )
				{
					GameObject holder = new GameObject();
					holder.hideFlags = HideFlags.HideAndDontSave;
					_instance = holder.AddComponent( typeof( T ) ) as T;
				}
			}

			return _instance;
		}
	}

    public virtual void Awake()
	{
		DontDestroyOnLoad( gameObject );

		if( _instance == null )
		{
			_instance = this as T;
		}
		else if( _instance != this )
		{
			// A later duplicate removes its whole GameObject, not just this component.
			Destroy( gameObject );
		}
	}
}
