/*
 * Loads one AMF file per public property of a context subclass, fills those properties with the
 * decoded data, and then answers lookups by template and field name. When the asset manager
 * reports ready, each mapped property's file name is looked up in the manager's file table and the
 * asset is requested. Its load callback decodes the bytes into a Dictionary, a LazyAmfDictionary
 * or a plain object. A shared set of pending property types tracks the loads still outstanding;
 * when it empties, foreign-key links between loaded dictionaries are filled in and DataReadyEvent
 * fires. GetValue relies on the key cache built while requests are issued and on the values set by
 * the loads.
 */
namespace TalriTec.FancyAmf
{
    using TalriTec.Infrastructure;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    using Amf = Interlace.Amf;

    public class AmfContext
    {
        /// <summary>
        /// Raised once the pending set empties and the foreign-key links have been built;
        /// LazyCallOnDataReady attaches its callbacks here.
        /// </summary>
        public event EventHandler DataReadyEvent;
        /// <summary>
        /// Raised from HandleManagerReady_ just before any file request is issued.
        /// </summary>
        public event EventHandler LoadintStarted;
        /// <summary>
        /// Raised after every file callback, failed decodes included, with the running count and
        /// totalTypes_.
        /// </summary>
        public event EventHandler<AmfDownloadedEventArgs> FileDownloadedEvent;

        /// <summary>
        /// Set only inside OnAmfLoaded_; it becomes true when no property type is still pending.
        /// </summary>
        public bool IsDataReady;

        private IConfig config_;
        private Infrastructure.IAssetManager assetManager_;

        private int totalTypes_;
        private int currentDownloaded_;

        /// <summary>
        /// Maps the value type of each loaded Dictionary&lt;,&gt; property to that property, so
        /// link building can find the dictionary that holds a given element type.
        /// </summary>
        private Dictionary<Type, PropertyDescriptor> typeDictionaries_ = new Dictionary<Type, PropertyDescriptor>();
        /// <summary>
        /// Keys take the form "template.subKey", where template is the context property's AmfValue
        /// key or name and subKey follows the same rule for a property of its type; for example, a
        /// property Units with [AmfValue("units")] whose type has a property Name gives
        /// "units.Name".
        /// </summary>
        private Dictionary<string, PropertyDescriptor> propertiesCache_ = new Dictionary<string, PropertyDescriptor>();
        /// <summary>
        /// Raw decoded AMF arrays, keyed by context property name.
        /// </summary>
        private Amf.AmfArray data_ = new Amf.AmfArray();
        /// <summary>
        /// Property types still waiting for their file; the set is also the lock object that guards
        /// the completion bookkeeping.
        /// </summary>
        private HashSet<Type> downloadingTypes_ = new HashSet<Type>();

        public AmfContext(IConfig config, Infrastructure.IAssetManager assetManager)
        {
            config_ = config;
            assetManager_ = assetManager;
            // TypeDescriptor is given the instance, so the public properties of the derived
            // runtime type are collected; loading waits for managerReady.
            Properties = GetContextProperties_();
            assetManager_.managerReady += HandleManagerReady_;
        }

        [AmfNotMapped]
        public PropertyDescriptorCollection Properties
        {
            get;
            private set;
        }

        [AmfNotMapped]
        public int TotalTypes
        {
            get
            {
                // Counts all mapped properties, including any without a listed file, so it can be
                // larger than the progress total in totalTypes_.
                return Properties.Count;
            }
        }

        void HandleManagerReady_(object sender, System.EventArgs e)
        {
            if (LoadintStarted != null)
            {
                LoadintStarted(this, System.EventArgs.Empty);
            }

            Initialize_();
        }
        PropertyDescriptorCollection GetContextProperties_()
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            var propsList = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor prop in props)
            {
                // Properties marked AmfNotMapped, such as Properties and TotalTypes, are left out
                // of every later pass.
                if (prop.Attributes[typeof(AmfNotMappedAttribute)] != null)
                    continue;

                propsList.Add(prop as PropertyDescriptor);
            }

            var newPropCollection = new PropertyDescriptorCollection(propsList.ToArray());
            return newPropCollection as PropertyDescriptorCollection;
        }
        private void Initialize_()
        {
            GetData_();
        }
        void GetData_()
        {
            // This first pass only registers pending types, so a callback that fires during the
            // second loop still finds the other types pending and totalTypes_ is already final.
            foreach (PropertyDescriptor prop in Properties)
            {
                if (prop.Attributes[typeof(AmfNotMappedAttribute)] != null)
                    continue;

                string file = GetFileName_(prop);
                // A property whose file is not in the manager's file table gets no request and is
                // not counted as pending.
                if (String.IsNullOrEmpty(file))
                    continue;

                lock (downloadingTypes_)
                {
                    downloadingTypes_.Add(prop.PropertyType);
                }
            }
            // Counts distinct types, so two properties of the same type count once.
            totalTypes_ = downloadingTypes_.Count;
            currentDownloaded_ = 0;
            foreach (PropertyDescriptor prop in Properties)
            {
                string file = GetFileName_(prop);
                if (String.IsNullOrEmpty(file))
                    continue;

				Infrastructure.IAssetHandle<TalriTec.Assets.AmfAsset> amfHandle = assetManager_.Get<TalriTec.Assets.AmfAsset>(file);
				// Gives each lambda its own copy; in older C# versions every closure shares the
				// foreach variable.
				var descCopy = prop;
                // Cache keys are built before the load is requested, so GetValue can resolve field
                // names as soon as the values are set.
                CacheProperties_(prop);
				amfHandle.LazyCallOnAssetLoaded((asset) => {
					OnAmfLoaded_(descCopy, asset, file);
				});
			}
        }

        void CacheProperties_(PropertyDescriptor property)
        {
            var type = property.PropertyType;
            var amfValue = property.Attributes[typeof(AmfValueAttribute)] as AmfValueAttribute;
            // An AmfValue attribute with a non-empty Key replaces the property name;
            // GetTemplateObject_ applies the same rule, so both agree on the template name.
            string key = amfValue == null || String.IsNullOrEmpty(amfValue.Key) ? property.Name : amfValue.Key;

            var props = TypeDescriptor.GetProperties(type);
            foreach (PropertyDescriptor prop in props)
            {
                if (prop.Attributes[typeof(AmfNotMappedAttribute)] != null)
                    continue;

                var amfTemplateValue = prop.Attributes[typeof(AmfValueAttribute)] as AmfValueAttribute;
                string subKey = amfTemplateValue == null || String.IsNullOrEmpty(amfTemplateValue.Key) ? prop.Name : amfTemplateValue.Key;

                // A later entry with the same key overwrites an earlier one.
                propertiesCache_[String.Format("{0}.{1}", key, subKey)] = prop;
            }
        }
        /// <summary>
        /// Reads one entry of a dictionary-typed field: the cached descriptor for "template.field"
        /// must be a Dictionary&lt;,&gt;, is read from the template object, and is indexed by
        /// objectId. Returns null when the key is not cached.
        /// </summary>
        public object GetValue(string template, int objectId, string field)
        {
            object value = null;
            string keyName = String.Format("{0}.{1}", template, field);
            if (propertiesCache_.ContainsKey(keyName))
            {
                var property = propertiesCache_[keyName];
                var type = property.PropertyType;
                // Only a closed Dictionary<,> passes; a LazyAmfDictionary or a non-generic derived
                // dictionary type is rejected.
                if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Dictionary<,>))
                {
                    throw new ArgumentException(String.Format("{0} - is an object not dictionary", keyName));
                }
                var list = property.GetValue(GetTemplateObject_(template)) as IDictionary;
                // objectId is passed as a boxed int, so only int keys can match it.
                value = list[objectId];
            }

            return value;
        }

        /// <summary>
        /// Counterpart for non-dictionary fields: returns the field's value on the template object,
        /// returns null when the key is not cached, and throws when the field is a
        /// Dictionary&lt;,&gt;.
        /// </summary>
        public object GetValue(string template, string field)
        {
            object value = null;
            string keyName = String.Format("{0}.{1}", template, field);
            if (propertiesCache_.ContainsKey(keyName))
            {
                var property = propertiesCache_[keyName];
                var type = property.PropertyType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    throw new ArgumentException(String.Format("{0} - is a dictionary not an object", keyName));
                }
                value = property.GetValue(GetTemplateObject_(template));
            }

            return value;
        }


        /// <summary>
        /// Finds the context property whose key (AmfValue Key or name) equals template and returns
        /// its current value; returns null when nothing matches, and the value is still unset if
        /// that file has not loaded.
        /// </summary>
        private object GetTemplateObject_(string template)
        {
            foreach (PropertyDescriptor prop in Properties)
            {
                var amfValue = prop.Attributes[typeof(AmfValueAttribute)] as AmfValueAttribute;
                string key = amfValue == null || String.IsNullOrEmpty(amfValue.Key) ? prop.Name : amfValue.Key;
                if (key == template)
                    return prop.GetValue(this);
            }
            return null;
        }

        /// <summary>
        /// Runs the callback at once when data is ready; otherwise it subscribes the callback to
        /// DataReadyEvent, and that subscription is never removed.
        /// </summary>
        public void LazyCallOnDataReady(System.Action dataReayCallback)
        {
            if (dataReayCallback == null)
            {
                throw new ArgumentNullException("dataReayCallback");
            }

            if (IsDataReady)
            {
                dataReayCallback();
            }
            else
            {
                DataReadyEvent += (sender, e) =>
                {
                    dataReayCallback();
                };
            }
        }

        /// <summary>
        /// Called once per file. Decoding errors are logged rather than thrown, so the pending set
        /// still shrinks and completion can still be reached.
        /// </summary>
        void OnAmfLoaded_(PropertyDescriptor descCopy, TalriTec.Assets.AmfAsset asset, string fileName)
        {

            var propType = descCopy.PropertyType;
            try
            {
                var amf = (Amf.AmfArray)Amf.AmfReader.Read(asset.Bytes);
                data_.AssociativeElements[descCopy.Name] = amf;

                // There are three shapes: a Dictionary<,> is created empty and filled by
                // DeserializeDictionaryBoxed, a LazyAmfDictionary<,> is built from the raw array
                // and this context, and any other type goes through FancyAmf.Deserialize.
                if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    var dictionary = Activator.CreateInstance(propType) as IDictionary;
                    FancyAmf.DeserializeDictionaryBoxed(dictionary, amf);
                    descCopy.SetValue(this, dictionary);

                    // Each value type may be registered by only one property: a second Add throws
                    // after the value is already set, and the catch below logs it.
                    typeDictionaries_.Add(propType.GetGenericArguments()[1], descCopy);

                }
                else if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(TalriTec.Amf.LazyAmfDictionary<,>))
                {
                    object obj = Activator.CreateInstance(propType, amf, this);
                    descCopy.SetValue(this, obj);
                }
                else
                {
                    object serialized = FancyAmf.Deserialize(amf, propType);
                    descCopy.SetValue(this, serialized);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(String.Format("Error downloading {0} from {1}: \n {2}: {3}", descCopy.Name, fileName, ex.GetType().Name, ex.Message));
            }

            // Runs whether or not decoding succeeded.
            lock (downloadingTypes_)
            {
                downloadingTypes_.Remove(propType);
                if (FileDownloadedEvent != null)
                {
                    // Example: with 3 pending types, the third callback reports 3 of 3 and then
                    // triggers completion.
                    FileDownloadedEvent(this, new AmfDownloadedEventArgs(fileName, ++currentDownloaded_, totalTypes_));
                }
                IsDataReady = downloadingTypes_.Count == 0;
                if (IsDataReady)
                {
                    // Links are built before DataReadyEvent, so subscribers see the navigation
                    // properties already filled.
                    CreateNavigationLinks_();
                    if (DataReadyEvent != null)
                    {
                        DataReadyEvent(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the properties of valueType that are marked with ForeignKeyAttribute.
        /// </summary>
        List<PropertyDescriptor> GetLinks_(Type valueType)
        {
            PropertyDescriptorCollection subProps = TypeDescriptor.GetProperties(valueType);

            var links = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor subProp in subProps)
            {
                if (subProp.Attributes[typeof(ForeignKeyAttribute)] != null)
                {
                    links.Add(subProp);
                }
            }
            return links;
        }

        void CreateNavigationLinks_()
        {
            // Scans every property of the runtime type, not only Properties; only Dictionary<,>
            // properties whose value type has foreign-key members take part.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            foreach (PropertyDescriptor prop in props)
            {
                Type propType = prop.PropertyType;
                if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    Type dictValType = propType.GetGenericArguments()[1];
                    var links = GetLinks_(dictValType);
                    if (links.Count == 0)
                        continue;

                    var dict = prop.GetValue(this) as IDictionary;
                    CreateLinksInDictionary_(dict, dictValType, links);
                }
            }
        }

        /// <summary>
        /// Each link is handled on its own, and a failing link is logged so the others still run.
        /// </summary>
        void CreateLinksInDictionary_(IDictionary dict, Type dictValType, List<PropertyDescriptor> links)
        {
            foreach (PropertyDescriptor lnk in links)
            {
                ForeignKeyAttribute fk = lnk.Attributes[typeof(ForeignKeyAttribute)] as ForeignKeyAttribute;
                if (fk == null)
                    continue;

                try
                {
                    Type lnkValType = lnk.PropertyType;
                    // A HashSet<> link collects children; a link of any other type is a single
                    // reference to a parent.
                    bool isCollection = lnkValType.IsGenericType && lnkValType.GetGenericTypeDefinition() == typeof(HashSet<>);
                    if (isCollection)
                    {
                        CreateLinksToChildren_(dict, dictValType, lnk, fk);
                    }
                    else
                    {
                        CreateLinkToParent_(dict, dictValType, lnk, fk);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(
                        "Unable to create link for {0}.{1} with foreginKey {2}:\n{3} - {4}:\n {5}",
                        lnk.ComponentType.Name, lnk.Name, fk.FromField, 
                        ex.GetType().Name, ex.Message, ex.StackTrace
                    );
                }
            }
        }

        /// <summary>
        /// For every parent in dict, builds a new HashSet of the child-dictionary entries whose
        /// FromField equals the parent's ToField (default "id"). Example: a parent with id 5 and
        /// children whose FromField values are 5, 5 and 7 gets a set of two. The cost is the number
        /// of parents times the number of children.
        /// </summary>
        void CreateLinksToChildren_(IDictionary dict, Type dictValType, PropertyDescriptor lnk, ForeignKeyAttribute fk)
        {
            Type lnkValType = lnk.PropertyType;
            Type elmType = lnkValType.GetGenericArguments()[0];
            var propFrom = elmType.GetField(fk.FromField);
            string propToName = String.IsNullOrEmpty(fk.ToField) ? "id" : fk.ToField;
            // Fields are looked up with GetField, so FromField and ToField must name public
            // fields, not properties.
            var propTo = dictValType.GetField(propToName);
            if (propTo == null)
            {
                throw new InvalidOperationException(
                    String.Format("ForeginKey error, type {0}, doesn't have property named {1}", dictValType.Name, propToName)
                );
            }
            // Returns without linking when the element type has no registered Dictionary<,>, for
            // example when it is held in a LazyAmfDictionary.
            if (!typeDictionaries_.ContainsKey(elmType))
            {
                return;
            }
            var dict2 = typeDictionaries_[elmType].GetValue(this) as IDictionary;
            try
            {
                foreach (var topLevelDictValue in dict.Values)
                {
                    object container = Activator.CreateInstance(lnkValType);
                    var addMethod = lnkValType.GetMethod("Add");
                    object matchWith = propTo.GetValue(topLevelDictValue);
                    foreach (var value in dict2.Values)
                    {
                        object fkValue = propFrom.GetValue(value);
                        // The comparison uses Equals on boxed values, so both fields need the same
                        // type; an int never equals a long.
                        if (fkValue.Equals(matchWith))
                        {
                            addMethod.Invoke(container, new object[] { value });
                        }
                    }

                    // Every parent gets a fresh set, which is empty when no child matches.
                    lnk.SetValue(topLevelDictValue, container);
                }
            }
            catch(Exception ex)
            {
                Log.Error("Unable to create link to children for {0}.{1} with foreginKey {2}: \n {3}: {4}", lnk.ComponentType.Name, lnk.Name, fk.FromField, ex.GetType(), ex.Message);
            }
            
        }

        /// <summary>
        /// Sets a single-valued link on each entry of dict, using the entry's FromField value as
        /// the key into the dictionary registered for the link's type. Example: an entry whose
        /// FromField is 3 receives the target dictionary's entry for key 3.
        /// </summary>
        void CreateLinkToParent_(IDictionary dict, Type dictValType, PropertyDescriptor lnk, ForeignKeyAttribute fk)
        {
            Type lnkValType = lnk.PropertyType;
            var propFrom = dictValType.GetField(fk.FromField);
            if (!typeDictionaries_.ContainsKey(lnkValType))
            {
                return;
            }
            var prop2 = typeDictionaries_[lnkValType];
            var dict2 = prop2.GetValue(this) as IDictionary;
            foreach (var topLevelDictValue in dict.Values)
            {
                object pkValue = propFrom.GetValue(topLevelDictValue);
                // Entries whose key is null are left unchanged.
                if (pkValue == null)
                    continue;

                // The non-generic IDictionary indexer of Dictionary<TKey,TValue> returns null for
                // a missing key, so the link is then set to null.
                object value = dict2[pkValue];

                lnk.SetValue(topLevelDictValue, value);
            }
        }

        string GetFileName_(PropertyDescriptor desc)
        {
            var fileName = string.Empty;
            var amfAttr = desc.Attributes[typeof(AmfObjectAttribute)] as AmfObjectAttribute;
            // A non-empty AmfObject file name takes precedence; otherwise the name is the property
            // name plus ".amf". When the attribute names a file that is not listed, the ".amf"
            // default is not tried.
            if (amfAttr != null && !String.IsNullOrEmpty(amfAttr.FileName))
            {
                if (assetManager_.CurrentContextConfig.files.ContainsKey(amfAttr.FileName))
                {
                    fileName = String.Format("{0}{1}?ux={2}", config_.DataPath, amfAttr.FileName, (int)assetManager_.CurrentContextConfig.files[amfAttr.FileName].mtime);
                }
            }
            else
            {
                string attr = String.Format("{0}.amf", desc.Name);
                if (assetManager_.CurrentContextConfig.files.ContainsKey(attr))
                {
                    fileName = String.Format("{0}{1}?ux={2}", config_.DataPath, attr, (int)assetManager_.CurrentContextConfig.files[attr].mtime);
                }
            }

            return fileName;
        }
    }
}
