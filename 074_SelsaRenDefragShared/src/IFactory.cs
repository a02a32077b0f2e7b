/*
 * Generic factory contract; T is covariant, so IFactory<Derived> converts to IFactory<Base>.
 */
namespace SelsaRen.Defrag.Shared
{
	public interface IFactory<out T>
	{
		T Create();
	}
}
