using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The game's HTTP client: a form POST through System.Net, run off the main thread while the
/// calling coroutine waits frame by frame. The answer's text goes to the callback, or an empty
/// text when the request failed. With showWaiting, MusicController shows the waiting notice while
/// it runs.
/// </summary>
public class WebAsync
{
	public const int TimeoutMilliseconds = 15000;

	public static IEnumerator CheckForMissingURL(string url, Action<string> result, string post, bool showWaiting = false)
	{
		SetWaiting(showWaiting, 1);
		HttpWebRequest request = Create(url);
		Task<string> task = Task.Run(() => Send(request, post, null));
		while (!task.IsCompleted)
			yield return null;
		SetWaiting(showWaiting, 2);
		result(task.Result);
	}

	/// <summary>
	/// The streaming form of the /sysdata call (the one caller with a state callback): every
	/// non-empty line of its answer goes into InitSystemData.DataList as it arrives (counted in
	/// CurrentLineCount), on the main thread. The RequestState is handed over as soon as the
	/// request exists, so that it can be aborted.
	/// </summary>
	public static IEnumerator CheckForMissingURL(string url, Action<string> result, string post, bool showWaiting, Action<RequestState> state)
	{
		SetWaiting(showWaiting, 1);
		HttpWebRequest request = Create(url);
		RequestState requestState = new RequestState();
		requestState.webRequest = request;
		if (state != null)
			state(requestState);
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Task<string> task = Task.Run(() => Send(request, post, state == null ? null : lines));
		while (!task.IsCompleted || !lines.IsEmpty)
		{
			string line;
			while (lines.TryDequeue(out line))
			{
				InitSystemData.DataList.Enqueue(line);
				InitSystemData.CurrentLineCount++;
			}
			if (!task.IsCompleted)
				yield return null;
		}
		SetWaiting(showWaiting, 2);
		if (task.Result.Length == 0)
			requestState.errorMessage = "no answer";
		result(task.Result);
	}

	static void SetWaiting(bool showWaiting, int state)
	{
		if (showWaiting && MusicController.Instance != null)
			MusicController.Instance.showWebAsyncLoadingAlertState = state;
	}

	static HttpWebRequest Create(string url)
	{
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
		request.Method = "POST";
		request.ContentType = "application/x-www-form-urlencoded";
		request.Timeout = TimeoutMilliseconds;
		request.ReadWriteTimeout = TimeoutMilliseconds;
		return request;
	}

	/// <summary>The answer's text; lines, when given, receive each non-empty line as it is read.</summary>
	static string Send(HttpWebRequest request, string post, ConcurrentQueue<string> lines)
	{
		try
		{
			byte[] body = Encoding.UTF8.GetBytes(post ?? string.Empty);
			request.ContentLength = body.Length;
			using (Stream s = request.GetRequestStream())
				s.Write(body, 0, body.Length);
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				if (lines == null)
					return reader.ReadToEnd();
				StringBuilder all = new StringBuilder();
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					all.Append(line).Append('\n');
					if (line.Trim().Length > 0)
						lines.Enqueue(line);
				}
				return all.ToString();
			}
		}
		catch (Exception)
		{
			return string.Empty;
		}
	}
}
