/*
 * Timestamped record of a currency name and amount, stored in the session container and serialized
 * with it under the property names.
 */
using System;

[Serializable]
public class CommandCenterCurrency
{
	private string _currencyName;

	private int _currencyValue;

	private int _timeStamp;

	private static CommandCenterCurrency _commandCenterCurrency;

	public string name
	{
		get
		{
			return _currencyName;
		}
		set
		{
			_currencyName = value;
		}
	}

	public int amount
	{
		get
		{
			return _currencyValue;
		}
		set
		{
			_currencyValue = value;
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

	public CommandCenterCurrency()
	{
	}

	public CommandCenterCurrency(string currencyName, int currencyValue)
	{
		_currencyName = currencyName;
		_currencyValue = currencyValue;
		// Whole seconds since the Unix epoch in UTC, floored then cast to int; the parameterless
		// constructor leaves it 0.
		_timeStamp = (int)Math.Floor((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
	}
}
