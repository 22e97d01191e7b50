/*
 * Each T gets its own static field. With no T in the scene, every access logs an error, searches
 * again and returns null.
 */
using UnityEngine;

/// <summary>
/// シーン上の T を最初のアクセスで探して instance に保持する。
/// 保持したオブジェクトが破棄されると、次のアクセスで探し直す。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					Debug.LogError(typeof(T) + " is nothing");
				}
			}
			return instance;
		}
	}
}
