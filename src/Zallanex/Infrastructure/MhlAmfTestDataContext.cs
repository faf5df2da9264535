/*
 * Runs a callback once data is ready: immediately when the context already reports IsDataReady,
 * otherwise from a DataReadyEvent handler.
 */
using System;
using TalriTec.FancyAmf;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Infrastructure
{
	public static class MhlAmfTestDataContextExtensions
	{
		public static void LazyCallOnDataReady(this MhlAmfTestDataContext dataContext, Action dataReayCallback)
		{
			if (dataReayCallback == null)
				throw new ArgumentNullException("dataReayCallback");

			var localContext = dataContext;
			if (localContext.IsDataReady)
			{
				dataReayCallback();
			}
			else
			{
				// The handler is not removed here, so the callback runs on every raise of
				// DataReadyEvent.
				localContext.DataReadyEvent += (sender, e) =>
				{
					dataReayCallback();
				};
			}
		}
	}
}
