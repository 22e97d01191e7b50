// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: the value is kept XOR-masked with a
// random key in memory and converts to and from the plain type.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Unlike the toolkit's obscured types, nothing here reports tampering to a cheating detector;
	/// the struct only masks and unmasks.
	/// </summary>
	public struct ObscuredInt
	{
		int key;
		int hidden;

		ObscuredInt(int value)
		{
			key = Random.Shared.Next(1, int.MaxValue);
			hidden = value ^ key;
		}

		int Value { get { return hidden ^ key; } }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

		public static implicit operator int(ObscuredInt value) { return value.Value; }

		public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt(value.Value + 1); }

		public override string ToString() { return Value.ToString(); }
	}

	public sealed class ObscuredString
	{
		readonly string key;
		readonly char[] hidden;

		ObscuredString(string value)
		{
			char[] k = new char[4];
			for (int i = 0; i < k.Length; i++)
			{
				k[i] = (char)Random.Shared.Next(1, char.MaxValue);
			}
			key = new string(k);
			hidden = Mask(value.ToCharArray(), key);
		}

		static char[] Mask(char[] chars, string key)
		{
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ key[i % key.Length]);
			}
			return chars;
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }

		public static implicit operator string(ObscuredString value)
		{
			return value is null ? null : new string(Mask((char[])value.hidden.Clone(), value.key));
		}
	}
}
