/*
 * Plain user record: id, nick, login and creation times, registration details, flags, access.
 */
using UnityEngine;

using TalriTec.Data;

namespace TalriTec.Data {
	public class UserData {
		
		public int id;
		public string nick;
		public string did;
		public int loginTime;
		public string regPlatform;
		public string regLang;
		public int createTime;
		public int flags;
		public int access;
		
	}
}
