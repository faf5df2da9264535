using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TalriTec.Collections.Generic;

namespace AdminkaTools
{
	/// <summary>
	/// Requests are queued in activeWWW and only drained by Update, which must be called every
	/// frame. Complete fires once the queue becomes empty.
	/// </summary>
	public class AdminkaHandler
	{
		public event Action Complete;

		private bool logging;    

		private string pechenka = string.Empty;
		private string host;

		private List<UnityEngine.WWW> activeWWW;

		public bool HasCookie
		{
			// A cookie counts as present only when it is longer than one character. After a failed
			// login it is reset to empty, so this returns false.
			get { return pechenka.Length > 1; }
		}

		public AdminkaHandler(string host)
		{
			this.host = host;
			this.activeWWW = new List<UnityEngine.WWW>();
		}

		/// <summary>
		/// While logging is true, SendForm leaves out the Cookie header, and the next SET-COOKIE
		/// response is captured by SaveCookie. Login fields are Pure, so they are sent under their
		/// literal names and without the save action.
		/// </summary>
		public void Login(string login, string password)
		{
			logging = true;
			UnityEngine.Debug.Log(string.Format("Login {0}", login));
			List<FormField> values = new List<FormField>();
			values.Add(new FormField("authForm[login]", login, FormFieldType.Pure));
			values.Add(new FormField("authForm[password]", password, FormFieldType.Pure));
			values.Add(new FormField("module", "access", FormFieldType.Pure));
			values.Add(new FormField("action", "login", FormFieldType.Pure));
			SendForm(values, false);
		}        

		#region Edit objects

		/// <summary>
		/// Init model editor behaviour
		/// </summary>
		/// <remarks>
		/// Throw exception if AddObject been called during previous edition. You need call SendValues() to complete editing.
		/// </remarks>

		private string objectName;
		/// <summary>
		/// A non-null modelsMap marks an edit in progress. It must be created here before
		/// UploadFile or EditValue, because GetModel indexes it directly. Model.Reset makes
		/// countIndex restart at 0 for each edit session.
		/// </summary>
		public void AddObject(string objectName)
		{
			if (modelsMap != null)
			{
				throw new InvalidOperationException("You cannot have multiple objects. You should call SendValues() before AddObject() if you want to edit new object!");
			}

			this.objectName = objectName;

			Model.Reset();
			modelsMap = new Dictionary<int, Model>();
		}

		/// <summary>
		/// Upload and set file by index (id)
		/// </summary>
		/// <param name="id">index of edited model</param>
		/// <param name="fieldName">name of field to set</param>
		/// <param name="remoteFileName">file name on the server</param>
		/// <param name="absoluteFilePath">absoluteFilePath on your local machine</param>
		/// <param name="scale">if you want to edit scaling place scale value index here</param>
		/// <param name="listIndex">if model has list of items you can set selected item index here</param>
		/// <param name="listKey">if model has list of items with keys you can set key here</param>
		public void UploadFile(int id, string fieldName, string remoteFileName, string absoluteFilePath, int? scale = null, int? listIndex = null, string listKey = null)
		{
			// The file at absoluteFilePath is not read here; SendForm reads it only if fileBytes
			// is still null.
			GetModel(id).Add(new FormField(fieldName, remoteFileName, FormFieldType.File, listIndex) { absoluteFilePath = absoluteFilePath, scale = scale });
			AddKey(id, fieldName, listKey, listIndex, scale);
		}

		/// <summary>
		/// Upload and set file by index (id)
		/// </summary>
		/// <param name="id">index of edited model</param>
		/// <param name="fieldName">name of field to set</param>
		/// <param name="remoteFileName">file name on the server</param>
		/// <param name="fileBytes">file bytes</param>
		/// <param name="scale">if you want to edit scaling place scale value index here</param>
		/// <param name="listIndex">if model has list of items you can set selected item index here</param>
		/// <param name="listKey">if model has list of items with keys you can set key here</param>
		public void UploadFile(int id, string fieldName, string remoteFileName, byte[] fileBytes, int? scale = null, int? listIndex = null, string listKey = null)
		{
			GetModel(id).Add(new FormField(fieldName, remoteFileName, FormFieldType.File, listIndex) { scale = scale, fileBytes = fileBytes });
			AddKey(id, fieldName, listKey, listIndex, scale);
		}

		/// <summary>
		/// Set new value by index
		/// </summary>
		/// <param name="id">index of edited model</param>
		/// <param name="fieldName">string name of field to set</param>
		/// <param name="value">new value to set</param>
		/// <param name="scale">if you want to edit scaling place scale value index here</param>
		/// <param name="listIndex">if model has list of items you can set selected item index here</param>
		/// <param name="listKey">if model has list of items with keys you can set key here</param>
		public void EditValue(int id, string fieldName, string value, int? scale = null, int? listIndex = null, string listKey = null)
		{
			GetModel(id).Add(new FormField(fieldName, value, FormFieldType.Common, listIndex) { scale = scale });
			AddKey(id, fieldName, listKey, listIndex, scale);
		}

		/// <summary>
		/// A key entry is added only when both listIndex and a key are given. It shares the value's
		/// name but lands under "keys" instead of "values".
		/// </summary>
		private void AddKey(int id, string fieldName, string value, int? listIndex, int? scale = null)
		{
			if (listIndex.HasValue && value != null)
			{
				GetModel(id).Add(new FormField(fieldName, value, FormFieldType.Key, listIndex) { scale = scale });
			}
		}

		/// <summary>
		/// Requests are only queued here. modelsMap is cleared afterwards so AddObject can start a
		/// new edit.
		/// </summary>
		public void SendValues()
		{
			SendForm();
			modelsMap = null;
		}

		#endregion

		private void AddSaveAction(UnityEngine.WWWForm form)
		{
			form.AddField("module", "object." + this.objectName);
			form.AddField("action", "save");
		}

		/// <summary>
		/// Send all values in editors
		/// </summary>
		/// <remarks>
		/// Will split form into the series of forms if model size is very big (controlled by counters in Form)
		/// </remarks>
		private void SendForm()
		{
			// Every form starts with the module and save action fields, including each new form
			// started after a split.
			Form form = new Form();
			AddSaveAction(form.wwwForm);
			foreach (Model model in modelsMap.Values)
			{
				bool split = false;
				foreach (List<FormField> group in model.fields.Values)
				{
					foreach (FormField formField in group)
					{
						string fieldName = formField.GetFieldName();
						if (formField.type == FormFieldType.File)
						{
							if (formField.fileBytes == null)
							{
								formField.fileBytes = File.ReadAllBytes(formField.absoluteFilePath);
							}
						    

                            form.AddFile(fieldName, formField.fileBytes, formField.value);
							// Only file fields can set split. It is checked after a whole group is
							// written, so a group is never divided between requests.
							split = form.AddField(fieldName, "^_^");
						}
						else
						{
							form.AddField(fieldName, formField.value);
						}
					}
					if (split)
					{
						SendForm(form.wwwForm);
						form = new Form();
						AddSaveAction(form.wwwForm);
					}
				}
			}
			SendForm(form.wwwForm);
		}

		/// <summary>
		/// Sends at most 500 fields per request. For example, 1200 fields go out as 500, 500 and
		/// 200. An exact multiple of 500 still ends with a request holding no fields beyond the
		/// save action.
		/// </summary>
		private void SendForm(List<FormField> values, bool addSaveAction)
		{
			UnityEngine.WWWForm form = new UnityEngine.WWWForm();
			if (addSaveAction) AddSaveAction(form);
			int max = 500;
			int current = 0;

			foreach (FormField formField in values)
			{
				form.AddField(formField.GetFieldName(), formField.value);
				current++;
				if (current == max)
				{
					current = 0;
					SendForm(form);
					form = new UnityEngine.WWWForm();
					if (addSaveAction) AddSaveAction(form);
				}
			}
			SendForm(form);
		}

		/// <summary>
		/// The form's own headers are reused, with the cookie added except during login. The
		/// request starts when WWW is constructed, and Update polls it.
		/// </summary>
		private void SendForm(UnityEngine.WWWForm form)
		{
			Hashtable h = form.headers;
			if (!logging)
			{
				h.Add("Cookie", pechenka);
			}
			activeWWW.Add(new UnityEngine.WWW(host, form.data, h));
		}

		/// <summary>
		/// Only the part before the first ';' is kept, which is the name=value pair without
		/// attributes. A value containing "deleted" is treated as a failed login: the cookie is
		/// cleared and logging stays on.
		/// </summary>
		private void SaveCookie(string cookieSource)
		{
			if (logging)
			{
				logging = false;
				string level1 = cookieSource;
				pechenka = level1.Split(";"[0])[0];
				if (pechenka.Contains("deleted"))
				{
					logging = true;
					pechenka = string.Empty;
					UnityEngine.Debug.LogWarning("login failed");
				}
			}
		}

		#region Utils

		private Dictionary<int, Model> modelsMap;
		private Model GetModel(int id)
		{
			Model model;
			if (modelsMap.ContainsKey(id))
			{
				model = modelsMap[id];
			}
			else
			{
				model = new Model(id);
				modelsMap.Add(id, model);
			}
			return model;
		}

		#endregion

		#region Async

		private bool requestCompleted;
		private string result;
		private WebRequest request;

		public class RequestState
		{
			public WebRequest request;
		}

		#endregion

		/// <summary>
		/// Only the head of the queue is checked, so at most one request is handled per call, in
		/// send order. Failed requests are logged and removed like successful ones.
		/// </summary>
		public void Update()
		{
			if (activeWWW.Count > 0)
			{
				UnityEngine.WWW www = activeWWW[0];
				if (www.isDone)
				{
					string info = string.Empty;

					if (!string.IsNullOrEmpty(www.error))
					{
						info += "Complete with error (ignore it!): " + www.error;
					}
					else
					{
						info += "Complete!\n" + www.text;
					}

					info += "\nhas session cookie => " + www.responseHeaders.ContainsKey("SET-COOKIE");

					UnityEngine.Debug.Log(info);

					if (www.responseHeaders.ContainsKey("SET-COOKIE"))
					{
						SaveCookie(www.responseHeaders["SET-COOKIE"]);
					}
					activeWWW.Remove(www);
					if (activeWWW.Count == 0)
					{
						Complete();
					}
				}
			}
		}
	}

	/// <summary>
	/// Tells the caller when the current request should be sent: either the byte total reaches
	/// sizeMax or the Add counter reaches filesMax.
	/// </summary>
	class Form
	{
		public UnityEngine.WWWForm wwwForm;

		public Form()
		{
			wwwForm = new UnityEngine.WWWForm();
		}

		private int filesCount = 0;

		public bool AddFile(string fieldName, byte[] bytes, string fileName)
		{
			wwwForm.AddBinaryData(fieldName, bytes, fileName, "application/octet-stream");
			sizeCount += bytes.Length;
			if (sizeCount >= sizeMax) return true;
			return Add();
		}

		const int filesMax = 100;
		private int sizeCount = 0;
		/// <summary>
		/// 268435456 bytes is 2^28, which is 256 MiB.
		/// </summary>
		const int sizeMax = 268435456;

		/// <summary>
		/// Both fields and files increment this counter. Because it compares with ==, it returns
		/// true exactly once per Form; callers start a new Form after a split.
		/// </summary>
		bool Add()
		{
			filesCount++;
			if (filesCount == filesMax)
			{
				return true;
			}
			return false;
		}

		public bool AddField(string fieldName, string value)
		{
			wwwForm.AddField(fieldName, value);
			return Add();
		}
	}

	class FormField
	{
		public FormFieldType type;
		public string valueName;
		public string value;
		public string absoluteFilePath;
		public int? scale;
		public int? listIndex;
		public Model model;
		public byte[] fileBytes;

		public FormField(string valueName, string value, FormFieldType type, int? listIndex = null)
		{
			this.valueName = valueName;
			this.value = value;
			this.type = type;
			this.listIndex = listIndex;
		}

		/// <summary>
		/// The "{0}" stays in the result as a placeholder for valueName. The model must already be
		/// set. For example, countIndex 2 and scale 1 give "form[models][2][values][{0}][1]".
		/// </summary>
		string GetFullName()
		{
			return string.Format("form[models][{0}][values][{1}]{2}", model.countIndex, "{0}", scale.HasValue ? "[" + scale.Value + "]" : string.Empty);
		}

		/// <summary>
		/// Pure fields are sent under valueName as is. Any scale suffix comes before the list
		/// suffix.
		/// </summary>
		public string GetFieldName()
		{
			if (type == FormFieldType.Pure) return valueName;
			string baseFiled = string.Format(GetFullName(), valueName);
			if (listIndex.HasValue)
			{
				// form[models][2][values][skillBook][list][values][312][5]
				return baseFiled + string.Format("[{0}][{1}]", type == FormFieldType.Key ? "keys" : "values", listIndex.Value);
			}
			else
			{
				return baseFiled;
			}
		}
	}

	/// <summary>
	/// Models are addressed on the wire by countIndex, their order within the session; the real id
	/// travels in __params__. Fields with the same full name collect in one list.
	/// </summary>
	class Model
	{
		public Model(int id)
		{
			this.id = id;
			// countTotal is static, so it is shared by all handlers. It is reset only by
			// AddObject.
			this.countIndex = countTotal++;

			fields = new Dictionary<string, List<FormField>>();
			FormField action = new FormField(string.Format("form[models][{0}][__params__][action]", countIndex), "edit", FormFieldType.Pure);
			FormField idValue = new FormField(string.Format("form[models][{0}][__params__][id]", countIndex), id.ToString(), FormFieldType.Pure);
			fields.GetOrSet(action.GetFieldName()).Add(action);
			fields.GetOrSet(idValue.GetFieldName()).Add(idValue);
		}

		static int countTotal = 0;

		public int countIndex { get; private set; }
		public int id { get; private set; }
		public Dictionary<string, List<FormField>> fields { get; private set; }

		public static void Reset()
		{
			countTotal = 0;
		}

		public void Add(FormField formField)
		{
			// model is set before the name is built because the name contains model.countIndex.
			formField.model = this;
			string fieldName = formField.GetFieldName();
			fields.GetOrSet(fieldName).Add(formField);
		}
	}
}
