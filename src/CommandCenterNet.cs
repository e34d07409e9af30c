/*
 * Posts session batches to the analytics server from coroutines. A live batch is written to disk
 * before posting, and its disk copy is deleted only when the reply contains "200", so unsent
 * batches stay queued. Queued files are later sent one per coroutine run in a chain.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class CommandCenterNet
{
	private static CommandCenterNet _commandCenterNet;

	/// <summary>
	/// Shared across chained runs of sendSessionsFromDiskToServer; counts the files sent in the
	/// current chain.
	/// </summary>
	private int COUNTER;

	private CommandCenter _commandCenter = CommandCenter.getInstance();

	private CommandCenterFileManager fileManager = CommandCenterFileManager.getInstance();

	private int MAX_NUMBER_OF_SESSIONS_TO_SEND = 10;

	private CommandCenterNet()
	{
	}

	public static CommandCenterNet getInstance()
	{
		if (_commandCenterNet == null)
		{
			_commandCenterNet = new CommandCenterNet();
		}
		return _commandCenterNet;
	}

	public IEnumerator SendSessionsToServer(CommandCenterSessionContainer session)
	{
		// Serialized before the container is cleared, since clearing empties the lists this JSON
		// must carry.
		string JSONsession = JsonMapper.ToJson(session);
		Debug.Log("CommandCenter : " + JSONsession);
		// Saved first so the batch survives a failed or skipped post.
		fileManager.saveSessionToDisk(session);
		// Resets every contained session's start to 0, so recording stops until the next
		// StartSession.
		session.clearDataAfterSendToServer();
		if (CommandCenter.getInstance().IsCommandCenterEnabled())
		{
			WWWForm form = new WWWForm();
			form.AddField("JSON", JSONsession);
			string url = "http://commandcenter.seltalio.example/api/batch";
			WWW wwwPost = new WWW(url, form);
			while (!wwwPost.isDone)
			{
				yield return null;
			}
			if (wwwPost.isDone)
			{
				if (wwwPost.error != null)
				{
				}
				else if (wwwPost.text.ToLower().Contains("200"))
				{
					// Deletes the highest slot, which is the file saved above unless another save
					// happened in the meantime.
					fileManager.deleteSessionFromDisk(fileManager.getAvailableSessionNo() - 1);
				}
			}
			else
			{
				UnityEngine.Object.Destroy(CommandCenter.getInstance().getConnectionGameObject());
			}
		}
	}

	/// <summary>
	/// Sends one file per run, then restarts on a new component for up to
	/// MAX_NUMBER_OF_SESSIONS_TO_SEND (10) files in a row. After that COUNTER resets and the
	/// connection object is destroyed. On an error reply the chain stops, COUNTER resets and the
	/// file stays on disk.
	/// </summary>
	public IEnumerator sendSessionsFromDiskToServer()
	{
		if (CommandCenter.getInstance().IsCommandCenterEnabled())
		{
			WWWForm form = new WWWForm();
			form.AddField("JSON", fileManager.loadSessionJSON_FromDisk());
			string url = "http://commandcenter.seltalio.example/api/batch";
			WWW wwwPost = new WWW(url, form);
			while (!wwwPost.isDone)
			{
				// Polls once a second instead of every frame.
				yield return new WaitForSeconds(1f);
			}
			yield return null;
			if (wwwPost.isDone)
			{
				if (wwwPost.error != null)
				{
					COUNTER = 0;
				}
				else if (wwwPost.text.ToLower().Contains("200"))
				{
					// Removes the file just sent, since load and delete both target the highest
					// slot.
					fileManager.deleteSessionFromDisk(fileManager.getAvailableSessionNo() - 1);
					COUNTER++;
					if (CommandCenterFileManager.getInstance().areSessionAvailableOnDisk() && COUNTER < MAX_NUMBER_OF_SESSIONS_TO_SEND)
					{
						UnityEngine.Object.DontDestroyOnLoad(CommandCenter.getInstance().getConnectionGameObject());
						CommandCenter.getInstance().getConnectionGameObject().AddComponent<CommandCenterConnection>()
							.StartCoroutine(getInstance().sendSessionsFromDiskToServer());
					}
					else
					{
						COUNTER = 0;
						UnityEngine.Object.Destroy(CommandCenter.getInstance().getConnectionGameObject());
					}
				}
			}
			else
			{
				UnityEngine.Object.Destroy(CommandCenter.getInstance().getConnectionGameObject());
			}
		}
	}
}
