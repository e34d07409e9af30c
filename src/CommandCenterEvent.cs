/*
 * Named, timestamped analytics event with string attributes, added to the running session's event
 * list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CommandCenterEvent
{
	private string _eventName;

	private int _timeStamp;

	/// <summary>
	/// Starts empty, so name-only events carry an empty attribute map.
	/// </summary>
	private Dictionary<string, string> _attributes = new Dictionary<string, string>();

	private static CommandCenterEvent _commandCenterEvent;

	public string name
	{
		get
		{
			return _eventName;
		}
		set
		{
			_eventName = value;
		}
	}

	public int timestamp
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

	public Dictionary<string, string> attributes
	{
		get
		{
			return _attributes;
		}
		set
		{
			_attributes = value;
		}
	}

	public CommandCenterEvent()
	{
	}

	public CommandCenterEvent(string eventName)
	{
		_eventName = eventName;
		// Unix epoch seconds, floored to an int, the same format as the other records.
		_timeStamp = (int)Math.Floor((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
	}

	public CommandCenterEvent(string eventName, Dictionary<string, string> attributes)
	{
		_eventName = eventName;
		// Stores the caller's dictionary reference, so later changes to that dictionary show up in
		// this event.
		_attributes = attributes;
		_timeStamp = (int)Math.Floor((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
	}
}
