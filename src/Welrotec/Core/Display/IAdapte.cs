/*
 * Contract for display objects that readjust their own layout through Adapte.
 */
namespace Welrotec.Core.Display
{
	public interface IAdapte
	{
			void Adapte();
	}
}
