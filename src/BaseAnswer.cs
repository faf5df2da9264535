/*
 * Reply payload carrying an AMF event array, sequence number, status flag and time.
 */
using UnityEngine;

using Ninject;

using TalriTec.Collections;
using TalriTec.Data;

using Interlace.Amf;

public class BaseAnswer 
{
	public AmfArray events;

	public int seq;
	
	public bool status;

	public double time;
}
