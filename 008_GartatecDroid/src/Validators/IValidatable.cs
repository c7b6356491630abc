/*
 * Holds an editable validator list; Validate reports pass or fail plus a message.
 */
using System.Collections.Generic;

namespace Gartatec.Droid.Validators
{
	public interface IValidatable
	{
		IReadOnlyList<Validator> Validators { get; }

		void AddValidator(Validator validator);

		void RemoveValidator(Validator validator);

		bool Validate(object value, out string message);
	}
}
