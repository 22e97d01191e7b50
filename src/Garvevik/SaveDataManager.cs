/*
 * Gives subclasses public static get and set helpers over PlayerPrefs and a protected delete
 * helper. Each write or delete calls PlayerPrefs.Save, so the change reaches storage at once
 * instead of waiting for the app to quit. The user ID and UUID properties are built on the same
 * helpers. No value is cached in fields, so every read goes back to PlayerPrefs.
 */
using System;
using UnityEngine;

namespace Garvevik
{
	/// <summary>
	/// PlayerPrefs に保存するセーブデータの基底クラス。値は書くたびに保存する。
	/// ユーザーID (サーバーの SignUp で決まる) と、端末ごとの uuid もここで持つ。
	/// </summary>
	public class SaveDataManager
	{
		private static readonly string USER_ID_KEY = "GARVEVIK_USER_ID";
		private static readonly string UUID_KEY = "GARVEVIK_UUID";

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		protected static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
			PlayerPrefs.Save();
		}

		/// <summary>未登録なら空文字。</summary>
		public static string user_id
		{
			get { return GetString(USER_ID_KEY, string.Empty); }
			set { SetString(USER_ID_KEY, value); }
		}

		/// <summary>最初に読んだときに作って保存し、DeleteUUID まで同じ値を返す。</summary>
		public static string uuid
		{
			get
			{
				string id = GetString(UUID_KEY, string.Empty);
				// A stored empty string counts as missing too, so the next read replaces it with a
				// fresh Guid.
				if (string.IsNullOrEmpty(id))
				{
					id = Guid.NewGuid().ToString();
					SetString(UUID_KEY, id);
				}
				return id;
			}
		}

		public static void DeleteUserId()
		{
			DeleteKey(USER_ID_KEY);
		}

		public static void DeleteUUID()
		{
			DeleteKey(UUID_KEY);
		}
	}
}
