/*
 * Exception handler contract with a HandleException call and Start and Stop calls.
 */
using System;

namespace SelsaRen.Defrag.Shared
{
	public interface IExceptionHandler
	{
		bool HandleException(Exception ex);

		void Start();

		void Stop();
	}
}
