namespace SelsaRen.Common.Scripting
{
	public interface IScalarFunction
	{
		SqlParameter ReturnParameter { get; set; }
	}
}
