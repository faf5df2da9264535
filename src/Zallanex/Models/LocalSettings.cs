/*
 * Holds local settings as an AMF-mapped object whose one property is an optional flag for whether
 * initialization has completed.
 */
using System;
using TalriTec.EventModel;

using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;

using TalriTec.FancyAmf;


namespace Zallanex.Models
{
	[AmfObject]
	public class LocalSettings
	{
        public LocalSettings()
        {
        }
        
        public Optional<bool> InitalizationComplete { get; set; }
	}
}
