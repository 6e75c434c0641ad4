using System;
using System.Collections;

namespace Sage.Messaging
{
	/// <summary>
	/// A named value a target returns.
	/// </summary>
	[Serializable]
	public class MessageParameter
	{
		private readonly string _name;
		private readonly string _text;

		public MessageParameter(string name, string text)
		{
			_name = name;
			_text = text;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Text
		{
			get { return _text; }
		}
	}

	/// <summary>
	/// The values a target returns.
	/// </summary>
	[Serializable]
	public class MessageParameterCollection
	{
		private readonly ArrayList _parameters = new ArrayList();

		public void Add(string name, string text)
		{
			_parameters.Add(new MessageParameter(name, text));
		}

		/// <summary>
		/// The parameter of that name, or null.
		/// </summary>
		public MessageParameter Find(string name)
		{
			foreach (MessageParameter parameter in _parameters)
			{
				if (parameter.Name == name)
					return parameter;
			}
			return null;
		}
	}

	/// <summary>
	/// One target's answer to a message.
	/// </summary>
	[Serializable]
	public class MessageResponse
	{
		private readonly bool _success;
		private readonly MessageParameterCollection _returnParams = new MessageParameterCollection();

		public MessageResponse(bool success)
		{
			_success = success;
		}

		public bool Success
		{
			get { return _success; }
		}

		public MessageParameterCollection ReturnParams
		{
			get { return _returnParams; }
		}
	}

	/// <summary>
	/// A list of responses.
	/// </summary>
	public class MessageResponseList
	{
		private readonly ArrayList _responses = new ArrayList();

		internal void Add(MessageResponse response)
		{
			_responses.Add(response);
		}

		public int Count
		{
			get { return _responses.Count; }
		}

		public MessageResponse Item(int index)
		{
			return (MessageResponse)_responses[index];
		}
	}

	/// <summary>
	/// The answers of the targets a message reached, the successful ones apart.
	/// </summary>
	public class MessageResponseCollection
	{
		private readonly MessageResponseList _successes = new MessageResponseList();

		public MessageResponseCollection(MessageResponse[] responses)
		{
			foreach (MessageResponse response in responses)
			{
				if (response.Success)
					_successes.Add(response);
			}
		}

		public int SuccessCount
		{
			get { return _successes.Count; }
		}

		public MessageResponseList Successes
		{
			get { return _successes; }
		}
	}
}
