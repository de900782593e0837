/*
 * Cuts atlas textures into sprites using JSON rect data and caches them by name. Load opens a
 * bundle named for the current resolution from persistentDataPath, loads the packs in parallel
 * through CoroutineHelper with an equal share of LoadAssets progress each, then unloads the
 * bundle. LoadLocalPacks builds the "splash" pack from Resources. ParseTexture creates the
 * sprites, stores animation frames under indexed keys with frame counts, and yields to the next
 * frame once a slice has run for more than 16 ms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using system;
using ui.resolution;
using UnityEngine;
using utils;
using utils.lang;
using utils.SimpleJSON;

namespace ui.assets
{
	public class AssetManager
	{
		private static AssetManager _instance;

		private readonly HashSet<string> _packs = new HashSet<string>();
		private readonly HashSet<string> _localPacks = new HashSet<string>();
		/// <summary>
		/// Keys are the plain name for index -1 or 0 and "name_index" for other frames; local packs
		/// add a "pack." prefix to frame keys.
		/// </summary>
		private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
		/// <summary>
		/// Holds the highest frame index plus one for each animated sprite.
		/// </summary>
		private readonly Dictionary<string, int> _frameCount = new Dictionary<string, int>();

		private AssetManager()
		{
		}

		private static AssetManager Instance()
		{
			if (_instance == null) _instance = new AssetManager();
			return _instance;
		}

		public static void Reset()
		{
			// The next Instance call creates an empty manager, so all sprites must be loaded
			// again.
			_instance = null;
		}

		public static IEnumerator LoadLocalPacks()
		{
			yield return Instance().RequireLocal();
		}

		public static IEnumerator Load(string[] packNames, CoroutineHelper helper)
		{
			yield return Instance().LoadPacks(packNames, helper);
		}

		private IEnumerator LoadPacks(string[] packNames, CoroutineHelper helper)
		{
			// Each pack's share of progress is 1 divided by the pack count; 4 packs get 0.25 each.
			var slicePerPack = 1.0 / packNames.Length;

			var ext = ui.resolution.Ui.Resolution.CurrentResolution().ToString().ToLower() + ".bundle";
			string assetPath = UnityEngine.Application.persistentDataPath + "/assets/";
			var myLoadedAssetBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(assetPath, ext));
			
			yield return helper.Parallel(packNames
				.Select(p => RequirePack(myLoadedAssetBundle, p, slicePerPack))
				.ToArray());
			// Unity's Unload(false) releases the bundle but keeps the assets already loaded from
			// it.
			if (myLoadedAssetBundle != null) myLoadedAssetBundle.Unload(false);
		}

		private IEnumerator RequireLocal()
		{
			if (_localPacks.Contains("splash")) yield return null;
			var ext = ui.resolution.Ui.Resolution.CurrentResolution().ToString().ToLower();
			var jsonAtlas =  Resources.Load<TextAsset>("atlas/"+ ext + "/splash");
			var texture =  Resources.Load<Texture2D>("atlas/"+ ext +  "/splash");
			_localPacks.Add("splash");

			var json = JSON.Parse(jsonAtlas.text);
			// Only the first atlas entry is parsed, with local set and no progress, so splash
			// frames are keyed "splash.name_index".
			yield return ParseTexture("splash", true, json.AsArray[0], texture, 0);
		}

		private IEnumerator RequirePack(AssetBundle assetBundle, string packName, double progressSlice)
		{
			// Already loaded
			if (_packs.Contains(packName))
			{
				ui.scene.splashLoader.GameInit.Instance.Progress.IncProgress(system.init.ProgressPartType.LoadAssets, progressSlice);
				yield break;
			}
			
			string assetPath = Application.persistentDataPath + "/assets/atlas/";
			if (!Directory.Exists(assetPath)) Directory.CreateDirectory(assetPath);
			
			// Every pack reads the same "atlas" JSON from the bundle and selects its own entry by
			// pack name.
			var jsonText = assetBundle.LoadAsset<TextAsset>("atlas");
			
			var json = JSON.Parse(jsonText.text);
			// The pack is recorded before its textures are parsed, so a later request treats it as
			// already loaded.
			_packs.Add(packName);
			var array = json[packName].AsArray;
			// A 0.25 slice spread over 5 entries gives 0.05 per entry.
			var progressPerEntry = progressSlice / array.Count;
			
			for (var i = 0; i < array.Count; i++)
			{
				var node = array[i];
				var textureName = node["pack"].Value;
				
				Texture2D texture = assetBundle.LoadAsset<Texture2D>(textureName);
				yield return ParseTexture(packName, false, node, texture, progressPerEntry,
					ui.scene.splashLoader.GameInit.Instance.Progress);
			}
		}
		
		
		private IEnumerator RequirePack(string packName, double progressSlice)
		{
			// Already loaded
			if (_packs.Contains(packName))
			{
				ui.scene.splashLoader.GameInit.Instance.Progress.IncProgress(system.init.ProgressPartType.LoadAssets, progressSlice);
				yield break;
			}

			string assetPath = Application.persistentDataPath + "/assets/atlas/";
			if (!Directory.Exists(assetPath)) Directory.CreateDirectory(assetPath);

			string localAtlasPath = assetPath + "atlas.json";
			// A missing file only triggers a warning; the read that follows then throws.
			CheckExistence(localAtlasPath);
			_packs.Add(packName);

			var json = JSON.Parse(File.ReadAllText(localAtlasPath));
			var array = json[packName].AsArray;
			var progressPerEntry = progressSlice / array.Count;

			for (var i = 0; i < array.Count; i++)
			{
				var node = array[i];
				var textureName = node["pack"].Value;
				
				string texturePath = assetPath + textureName;
				CheckExistence(texturePath);
				byte[] textureData = File.ReadAllBytes(texturePath);
				// LoadImage replaces the 2x2 placeholder size with the image's real dimensions.
				Texture2D texture = new Texture2D(2, 2);
				texture.LoadImage(textureData);
				yield return ParseTexture(packName, false, node, texture, progressPerEntry,
					ui.scene.splashLoader.GameInit.Instance.Progress);
			}
		}

		private IEnumerator ParseTexture(string packName, bool local, JSONNode node, Texture2D texture,
			double progressSlice, system.init.ProgressLoader progressHandler = null)
		{
			var timeSliceStart = Time.realtimeSinceStartup;

			var textureHeight = texture.height;
			var rects = node["rects"].AsArray;
			var progressPerRect = progressSlice / rects.Count;

			for (var i = 0; i < rects.Count; i++)
			{
				var rect = rects[i];
				var spriteName = rect["name"].Value;

				var x = rect["x"].AsInt;
				var y = rect["y"].AsInt;
				var w = rect["width"].AsInt;
				var h = rect["height"].AsInt;

				int splitLeft = 0, splitRight = 0, splitTop = 0, splitBottom = 0;
				if (rect["split"].IsArray)
				{
					splitLeft = rect["split"][0].AsInt;
					splitRight = rect["split"][1].AsInt;
					splitTop = rect["split"][2].AsInt;
					splitBottom = rect["split"][3].AsInt;
				}

				var origW = rect["origW"].AsInt;
				var origH = rect["origH"].AsInt;
				var offsetX = rect["offsetX"].AsInt;
				var offsetY = rect["offsetY"].AsInt;
				var index = rect["index"].AsInt;

				// The pivot is the original image centre relative to the trimmed rect: origW 100,
				// offsetX 10 and w 80 give (50-10)/80 = 0.5.
				var ax = (origW / 2.0 - offsetX) / w;
				var ay = (origH / 2.0 - offsetY) / h;

				// The JSON y is measured from the top but Unity rects start at the bottom: height
				// 1024, y 100 and h 50 give 874. The border order is left, bottom, right, top.
				var sprite = Sprite.Create(
					texture,
					new Rect(x, textureHeight - y - h, w, h),
					new Vector2((float) ax, (float) ay),
					1,
					0,
					SpriteMeshType.FullRect,
					new Vector4(splitLeft, splitBottom, splitRight, splitTop)
				);

				if (index == -1 || index == 0)
				{
					_sprites[spriteName] = sprite;
				}
				else if (local)
				{
					// Frame index 3 raises the count to at least 4.
					_frameCount[packName + "." + spriteName] = Math.Max(_frameCount.GetOrDefault(packName + "." + spriteName, 0), index + 1);
					_sprites[packName + "." + spriteName + "_" + index] = sprite;
				}
				else
				{
					_frameCount[spriteName] = Math.Max(_frameCount.GetOrDefault(spriteName, 0), index + 1);
					_sprites[spriteName + "_" + index] = sprite;
				}

				sprite.texture.wrapMode = TextureWrapMode.Clamp;

				if (progressHandler != null)
				{
					progressHandler.IncProgress(system.init.ProgressPartType.LoadAssets, progressPerRect);
				}

				var elapsed = Time.realtimeSinceStartup - timeSliceStart;
				// The 16 ms budget is about one frame at 60 fps.
				if (elapsed > 0.016)
				{
					yield return null;
					timeSliceStart = Time.realtimeSinceStartup;
				}
			}
		}

		private void CheckExistence(string localPath)
		{
			if (!File.Exists(localPath))
			{
				Debug.LogWarning("Atlas not found: " + localPath);
			}
		}

		public static Sprite GetSprite(string path)
		{
			// This reads _instance without creating it, so a load or another Instance call must
			// come first.
			var sprite = _instance._sprites.GetOrNull(path);
			if (sprite == null) Debug.LogWarning("Sprite " + path + " not found");
			return sprite;
		}

		public static Sprite GetSpriteIndexed(string path, int index)
		{
			if (index == 0) return GetSprite(path);
			
			var sprite = Instance()._sprites.GetOrNull(path + "_" + index);
			if (sprite == null) Debug.LogWarning("Sprite " + path + "[" + index + "] not found");
			return sprite;
		}

		public static int FrameCount(string path)
		{
			// Throws KeyNotFoundException when no indexed frames were loaded for the path.
			return Instance()._frameCount[path];
		}

		public static void CheckKey(string assetKey)
		{
			if (!Instance()._sprites.ContainsKey(assetKey))
			{
				throw new InvalidOperationException("Key " + assetKey + " not found");
			}
			
		}
	}
}
