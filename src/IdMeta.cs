/*
 * Unity component that only holds an id and a comment for other code to read.
 */
using Ninject;
using UnityEngine;
using TalriTec;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using TalriTec.EventModel;
using Zallanex.Utils;

public class IdMeta : MonoBehaviour {
    public int id;
    public string comment;
	
}
