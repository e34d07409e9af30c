/*
 * Persists serialized session batches as numbered files under the app's persistent data folder,
 * each guarded by a SHA-1 hash of a fixed key followed by the payload. Saves go to the first free
 * slot, while loads and deletes target the highest filled slot. This keeps slots 0..n-1
 * contiguous, so checking slot 0 alone tells whether anything is queued.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class CommandCenterFileManager
{
	private FileStream logFile;

	private static CommandCenterFileManager _commandCenterFileManager;

	private static string SecretKey = "###";

	private CommandCenterFileManager()
	{
	}

	public static CommandCenterFileManager getInstance()
	{
		if (_commandCenterFileManager == null)
		{
			_commandCenterFileManager = new CommandCenterFileManager();
		}
		return _commandCenterFileManager;
	}

	private static string GetSaveDataPathSession(int locationNumber)
	{
		// Slot 3 maps to persistentDataPath followed by "/sessionpath3".
		return Application.persistentDataPath + "/sessionpath" + Convert.ToString(locationNumber);
	}

	private static bool ArraysAreEqual<T>(T[] a, T[] b)
	{
		if (a == null && b == null)
		{
			return true;
		}
		if (a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; i++)
		{
			// Compares element by element with object.Equals after the lengths match.
			if (!object.Equals(a[i], b[i]))
			{
				return false;
			}
		}
		return true;
	}

	private static string LoadSession(string path)
	{
		byte[] keyBytes = Encoding.UTF8.GetBytes(SecretKey);
		using FileStream input = new FileStream(path, FileMode.Open);
		BinaryReader binaryReader = new BinaryReader(input);
		// Layout: int32 hash length, hash bytes, int32 payload length, UTF-8 payload, exactly as
		// SaveSession writes it.
		int hashLength = binaryReader.ReadInt32();
		byte[] storedHash = binaryReader.ReadBytes(hashLength);
		int payloadLength = binaryReader.ReadInt32();
		byte[] payload = binaryReader.ReadBytes(payloadLength);
		binaryReader.Close();
		byte[] hashedBuffer = new byte[keyBytes.Length + payload.Length];
		Array.Copy(keyBytes, hashedBuffer, keyBytes.Length);
		Array.Copy(payload, 0, hashedBuffer, keyBytes.Length, payload.Length);
		SHA1 sha1 = SHA1.Create();
		byte[] computedHash = sha1.ComputeHash(hashedBuffer);
		// The hash is recomputed over key bytes then payload; any mismatch throws IOException and
		// the file stays on disk.
		if (!ArraysAreEqual(computedHash, storedHash))
		{
			int lastSlash = path.LastIndexOf('/');
			if (lastSlash >= 0 && lastSlash < path.Length - 1)
			{
				lastSlash++;
				path.Substring(lastSlash);
			}
			throw new IOException("Data is corrupted");
		}
		return Encoding.UTF8.GetString(payload);
	}

	private static void SaveSession(string dataString, string path)
	{
		byte[] payload = Encoding.UTF8.GetBytes(dataString);
		byte[] keyBytes = Encoding.UTF8.GetBytes(SecretKey);
		byte[] hashedBuffer = new byte[keyBytes.Length + payload.Length];
		Array.Copy(keyBytes, hashedBuffer, keyBytes.Length);
		Array.Copy(payload, 0, hashedBuffer, keyBytes.Length, payload.Length);
		SHA1 sha1 = SHA1.Create();
		byte[] hash = sha1.ComputeHash(hashedBuffer);
		// FileMode.Create replaces any file already in the slot.
		FileStream output = new FileStream(path, FileMode.Create);
		BinaryWriter binaryWriter = new BinaryWriter(output);
		binaryWriter.Write(hash.Length);
		binaryWriter.Write(hash);
		binaryWriter.Write(payload.Length);
		binaryWriter.Write(payload, 0, payload.Length);
		output.Close();
	}

	public void saveSessionToDisk(CommandCenterSessionContainer session)
	{
		string dataString = LitJson.JsonMapper.ToJson(session);
		SaveSession(dataString, GetSaveDataPathSession(getAvailableSessionNo()));
	}

	public string loadSessionJSON_FromDisk()
	{
		// With slots 0, 1 and 2 present this reads slot 2; with none it opens a slot -1 path, so
		// callers check areSessionAvailableOnDisk first.
		return LoadSession(GetSaveDataPathSession(getAvailableSessionNo() - 1));
	}

	public bool areSessionAvailableOnDisk()
	{
		if (File.Exists(GetSaveDataPathSession(0)))
		{
			return true;
		}
		return false;
	}

	public void deleteSessionFromDisk(int number)
	{
		if (File.Exists(GetSaveDataPathSession(number)))
		{
			File.Delete(GetSaveDataPathSession(number));
		}
	}

	public int getAvailableSessionNo()
	{
		int result = 0;
		// Counts files from slot 0 up to the first missing one; with slots 0 and 1 present it
		// returns 2.
		while (File.Exists(GetSaveDataPathSession(result)))
		{
			result++;
		}
		return result;
	}
}
