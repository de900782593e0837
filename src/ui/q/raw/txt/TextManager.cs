using UnityEngine;

namespace ui.q.raw.txt
{
	/// <summary>
	/// Holds the font material of every text style, indexed by TextStyle.MatIndex. Created on
	/// first use; a slot left empty means the font's own material.
	/// </summary>
	public class TextManager : MonoBehaviour
	{
		private const int MaterialCount = 32;

		private static TextManager _instance;

		public static TextManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject("TextManager").AddComponent<TextManager>();
					DontDestroyOnLoad(_instance.gameObject);
				}
				return _instance;
			}
		}

		public Material[] Materials = new Material[MaterialCount];
	}
}
