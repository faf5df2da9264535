/*
 * An AMF-mapped editor record that holds editor JSON for a room and is linked to that room through
 * roomId.
 */
using TalriTec.FancyAmf;



namespace Zallanex.DataLayer.Amf
{
	[AmfObject]
	public class RoomVisualEditor
	{
		
		public int id;


		public int roomId;


		public string jsonEditor;
	
		
		[ForeignKey("roomId")]
		public RoomEditor Room{ get; set;}
		
		
		
		
	}
}
