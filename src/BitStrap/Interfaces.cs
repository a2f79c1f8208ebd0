/*
 * Declares two single-method contracts: one to update modified values, one to validate.
 */
namespace BitStrap
{
	public interface IModifiable
	{
		void UpdateModifiedValues();
	}

	public interface IValidatable
	{
		void Validate();
	}
}
