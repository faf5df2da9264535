/*
 * Editor data holder: a settable context config plus dictionaries of contexts, rooms and room
 * visuals, each keyed by int.
 */
using TalriTec.FancyAmf;
using Zallanex.DataLayer.Amf;
using System.Collections.Generic;

namespace Zallanex.Infrastructure
{
	public interface IMhlEditorDataContext 
	{
		ContextConfig contextConfig { get; set; }
		
		Dictionary<int, Contexts> contexts { get; set; }
		
		Dictionary<int, RoomEditor> rooms { get; set; }
		
		Dictionary<int, RoomVisualEditor> roomVisuals { get; set; }
	}
}
