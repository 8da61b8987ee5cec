/*
 * Exception that carries an ActionType and a component name alongside the message and inner
 * exception. The specific constructors chain to the parameterless or (message, inner) constructor,
 * which set the name to an empty string; they then overwrite the name and action type.
 * GetObjectData stores both extra fields before the base data, and ToString appends a
 * ComponentName line.
 */
using System;
using System.Runtime.Serialization;

namespace Ralbevel.Exceptions
{
	[Serializable]
	public sealed class MissingComponentException : Exception
	{
		private ActionType _ActionType;
		private string _ComponentName;

		public MissingComponentException()
		{
			this._ComponentName = "";
		}

		public MissingComponentException(string message)
			: base(message)
		{
			this._ComponentName = "";
		}

		public MissingComponentException(string message, Exception inner)
			: base(message, inner)
		{
			this._ComponentName = "";
		}

		/// <summary>
		/// The component name stays empty here.
		/// </summary>
		public MissingComponentException(ActionType actionType) : this()
		{
			this._ActionType = actionType;
		}

		/// <summary>
		/// Without a message, the base supplies its default message.
		/// </summary>
		public MissingComponentException(string sComponentName, ActionType actionType)
			: this()
		{
			this._ComponentName = sComponentName;
			this._ActionType = actionType;
		}

		public MissingComponentException(string message, Exception inner, ActionType actionType) : this(message, inner)
		{
			this._ActionType = actionType;
		}

		public MissingComponentException(string message, Exception inner, string sComponentName, ActionType actionType)
			: this(message, inner)
		{
			this._ComponentName = sComponentName;
			this._ActionType = actionType;
		}

		public ActionType ActionType
		{
			get
			{
				return this._ActionType;
			}
		}

		public string ComponentName
		{
			get
			{
				return this._ComponentName;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The keys are the field names; any reader of this data must use the same strings.
			info.AddValue("_ActionType", this._ActionType);
			info.AddValue("_ComponentName", this._ComponentName);
			base.GetObjectData(info, context);
		}

		public override string ToString()
		{
			string text = base.ToString();
			// Both branches append the label line, so ToString always ends with "ComponentName: ".
			// A null or empty name leaves that label with nothing after it.
			if (!string.IsNullOrEmpty(this._ComponentName))
			{
				text += Environment.NewLine;
				text += "ComponentName: " + this._ComponentName;
			}
			else
			{
				text += Environment.NewLine;
				text += "ComponentName: ";
			}
			return text;
		}
	}
}
