/*
 * Error type for FancyAmf; code that catches ArgumentException also catches it.
 */
using System;

namespace TalriTec.FancyAmf
{
	public class FancyAmfException : ArgumentException
	{
		public FancyAmfException( string message )
			: base(message)
		{
		}
	}
}
