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
	public AssetBundle SceneBundle;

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
		SceneBundle = AssetBundle.LoadFromMemory(new byte[0]);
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

	IEnumerator DownMusic()
	{
		Download d = new Download("music");
		yield return StartCoroutine(d.Run(p => musicBundProgress = p));
		if (Failed(d, "DownMusic")) yield break;
		MusicBundle = d.bundle;
		InitSystemData.startDownStep++;
		InitSystemData.startDown = false;
	}

	IEnumerator DownModel()
	{
		Download d = new Download("model");
		yield return StartCoroutine(d.Run(p => modelBundProgress = p));
		if (Failed(d, "DownModel")) yield break;
		ModelBundle = d.bundle;
		InitSystemData.startDownStep++;
		InitSystemData.startDown = false;
	}

	IEnumerator DownUI()
	{
		Download d = new Download("ui");
		yield return StartCoroutine(d.Run(p => uiBundProgress = p));
		if (Failed(d, "DownUI")) yield break;
		UIBundle = d.bundle;
		InitSystemData.startDownStep++;
		InitSystemData.startDown = false;
	}

	IEnumerator DownScene()
	{
		Download d = new Download("scene");
		yield return StartCoroutine(d.Run(p => sceneBundProgress = p));
		if (Failed(d, "DownScene")) yield break;
		SceneBundle = d.bundle;
		InitSystemData.startStep = 1;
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
