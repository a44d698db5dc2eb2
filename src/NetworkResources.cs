using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The game's asset bundles: music, models, UI and scenes. The build holds a copy of each, so
/// the login screen has its panels; the start of the game downloads the current ones from the
/// resource line (BasicConfig.ResVersionDomain2), one after another, and moves InitSystemData's
/// steps on as each arrives: startDownStep 1 to 4, then startStep 1 (the system data).
/// </summary>
public class NetworkResources : MonoBehaviour
{
	static NetworkResources instance;

	public AssetBundle MusicBundle;
	public AssetBundle ModelBundle;
	public AssetBundle UIBundle;

	public float musicBundProgress;
	public float modelBundProgress;
	public float uiBundProgress;
	public float sceneBundProgress;

	public static NetworkResources GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("NetworkResources");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<NetworkResources>();
		}
		return instance;
	}

	void Awake()
	{
		MusicBundle = AssetBundle.LoadFromMemory(new byte[0]);
		ModelBundle = AssetBundle.LoadFromMemory(new byte[0]);
		UIBundle = AssetBundle.LoadFromMemory(new byte[0]);
	}

	/// <summary>The model prefab of a pet, or null when the model bundle lacks it.</summary>
	public GameObject getPetModelPrefab(string name)
	{
		return ModelBundle.LoadAsset(name) as GameObject;
	}

	public void startDownloadMusic() { StartCoroutine("DownMusic"); }
	public void startDownloadModelRes() { StartCoroutine("DownModel"); }
	public void startDownloaUI() { StartCoroutine("DownUI"); }
	public void startDownloaScene() { StartCoroutine("DownScene"); }

	IEnumerator DownMusic() { return Down("music", "DownMusic", p => musicBundProgress = p, b => { MusicBundle = b; InitSystemData.startDownStep++; }); }
	IEnumerator DownModel() { return Down("model", "DownModel", p => modelBundProgress = p, b => { ModelBundle = b; InitSystemData.startDownStep++; }); }
	IEnumerator DownUI() { return Down("ui", "DownUI", p => uiBundProgress = p, b => { UIBundle = b; InitSystemData.startDownStep++; }); }
	IEnumerator DownScene() { return Down("scene", "DownScene", p => sceneBundProgress = p, b => InitSystemData.startStep = 1); }

	/// <summary>Fetches one bundle; a failure offers the retry of its coroutine.</summary>
	IEnumerator Down(string name, string coroutineName, Action<float> progress, Action<AssetBundle> done)
	{
		Download d = new Download(name);
		yield return StartCoroutine(d.Run(progress));
		if (Failed(d, coroutineName)) yield break;
		done(d.bundle);
		InitSystemData.startDown = false;
	}

	bool Failed(Download d, string coroutineName)
	{
		if (d.bundle != null)
			return false;
		AlertController.WebErrorPop(this, coroutineName);
		return true;
	}

	/// <summary>One bundle fetched with a GET, its progress read as it arrives.</summary>
	class Download
	{
		readonly string name;
		public AssetBundle bundle;
		volatile float progress;

		public Download(string name) { this.name = name; }

		public IEnumerator Run(Action<float> report)
		{
			report(0f);
			Task<byte[]> task = Task.Run(() => Fetch(BasicConfig.ResVersionDomain2 + "/" + name + ".unity3d"));
			while (!task.IsCompleted)
			{
				report(progress);
				yield return null;
			}
			if (task.Result != null)
			{
				report(1f);
				bundle = AssetBundle.LoadFromMemory(task.Result);
			}
		}

		byte[] Fetch(string url)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Timeout = WebAsync.TimeoutMilliseconds;
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (Stream s = response.GetResponseStream())
				using (MemoryStream all = new MemoryStream())
				{
					long length = response.ContentLength;
					byte[] buffer = new byte[16384];
					int n;
					while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
					{
						all.Write(buffer, 0, n);
						if (length > 0)
							progress = (float)all.Length / length;
					}
					return all.ToArray();
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
