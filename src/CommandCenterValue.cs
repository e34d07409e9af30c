/*
 * Named string value with its creation time in Unix epoch seconds; the session container keeps
 * only the most recently added one, so each new value replaces the old.
 */
using System;

[Serializable]
public class CommandCenterValue
{
	private string _valueName;

	private string _data;

	private int _timeStamp;

	private static CommandCenterValue _commandCenterValue;

	public string name
	{
		get
		{
			return _valueName;
		}
		set
		{
			_valueName = value;
		}
	}

	public string data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}

	public int updated
	{
		get
		{
			return _timeStamp;
		}
		set
		{
			_timeStamp = value;
		}
	}

	public CommandCenterValue()
	{
	}

	public CommandCenterValue(string valueName, string data)
	{
		_valueName = valueName;
		_data = data;
		// Floored to whole seconds and cast to int.
		_timeStamp = (int)Math.Floor((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
	}
}
