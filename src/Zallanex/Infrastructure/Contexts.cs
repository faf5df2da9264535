/*
 * An AMF-mapped record describing one content context: its id, code and label, its text and binary
 * paths, and integer settings such as format, flags and group. It consists only of public get/set
 * properties and a parameterless constructor.
 */
using System.Security.Cryptography;

using TalriTec.FancyAmf;

using Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Infrastructure
{
  [AmfObject]
	public class Contexts
	{
    public Contexts()
    {
    }
    
    public int id { get; set; }
    
    public string title { get; set; }
    
    public int code { get; set; }
    
    public string label { get; set; }
    
    public string icon { get; set; }
    
    public int format { get; set; }
    
    public string path { get; set; }
    
    public string binaryPath { get; set; }
    
    public int flags { get; set; }
    
    public int specials { get; set; }
    
    public int translationContext { get; set; }
    
    public int group { get; set; }
    
    public int resolution { get; set; }
   
    public int bundleType { get; set; }
	}
}
