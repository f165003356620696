/*
 * Holds a no-op Placeholder, a reader for total CPU usage, and two binary stores that persist
 * settings to a file named setting.ini by default. GetCPUinfo wraps one processor-time performance
 * counter, whose readings are measured against the previous read. iniObjectFile serializes
 * whatever object is in ClassObject and reads it back, accepting only that object's type and the
 * types reachable through its serializable fields. iniFile copies its public fields into a private
 * record, writes defaults when the file is missing, and reads the values back through a fixed list
 * of types.
 */
using System;
using System.Diagnostics;

namespace Layered
{
    public class Placeholder
    {
        public Placeholder()
        {
            
        }
        
    }
    public class GetCPUinfo {
        PerformanceCounter pfcounter;
        float cpuValue;
        int int_cpuvalue;
        public GetCPUinfo()
        {
            // Each reading covers the interval since the previous NextValue call, so the first
            // call on a fresh counter returns 0.
            pfcounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");//CPU使用率取得用
        }

        /// <summary>
        /// Replacing the counter restarts sampling, so the next reading is again 0.
        /// </summary>
        public void RedyCPU() {
            pfcounter.Dispose();
            pfcounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");//CPU使用率取得用
        }

        public float TimesCPU() {
            cpuValue = pfcounter.NextValue();
            return cpuValue;
        }
        public int intTimesCPU()
        {
            cpuValue = pfcounter.NextValue();
            // The cast truncates, so 37.9 percent becomes 37.
            int_cpuvalue = (int)cpuValue;
            return int_cpuvalue;
        }
    }
    public class iniObjectFile
    {
        public object ClassObject;
        public string iniFileName;

        // 読込みでは ClassObject の型と、そのフィールドの型だけを解決する
        sealed class ObjectBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Filled once per binder by walking the type graph from the root type; BindToType
            /// searches this list in order.
            /// </summary>
            readonly System.Collections.Generic.List<Type> allowedTypes = new System.Collections.Generic.List<Type>();

            public ObjectBinder(Type type)
            {
                Allow(type);
            }

            void Allow(Type type)
            {
                // A null type (no element or base type) or a type already in the list ends the
                // recursion. This also stops loops such as a class holding a field of its own
                // type.
                if (type == null || allowedTypes.Contains(type))
                {
                    return;
                }
                allowedTypes.Add(type);
                // A type not marked serializable is still accepted itself, but its members are not
                // walked.
                if (!type.IsSerializable)
                {
                    return;
                }
                Allow(type.GetElementType());
                Allow(type.BaseType);
                foreach (Type argument in type.GetGenericArguments())
                {
                    Allow(argument);
                }
                // Public and private instance fields are followed, except those marked
                // NonSerialized, which the formatter also skips.
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                {
                    if (!field.IsNotSerialized)
                    {
                        Allow(field.FieldType);
                    }
                }
            }

            /// <summary>
            /// Only the full type name is compared, and assemblyName is ignored. Any type not in
            /// the list throws SerializationException, which aborts Deserialize.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type allowed in allowedTypes)
                {
                    if (allowed.FullName == typeName)
                    {
                        return allowed;
                    }
                }
                throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
            }
        }

        public iniObjectFile()
        {
            this.iniFileName = "setting.ini";
        }
        public iniObjectFile(string filename)
        {
            this.iniFileName = filename;
        }
        public void Save()
        {
            
            SaveToBinaryFile(ClassObject, iniFileName);
        }

        public bool IsThereFile()
        {
            if (System.IO.File.Exists(iniFileName))
            {
                return true;//　存在する場合。
            }
            return false;
        }
        public object Load()
        {
            // The binder is built from the type of the object already in ClassObject, so a sample
            // instance must be assigned first. With ClassObject null, the allowed list is empty
            // and every type is rejected. The loaded object replaces ClassObject.
            ClassObject = LoadFromBinaryFile(iniFileName, ClassObject == null ? null : ClassObject.GetType());
            return ClassObject;
        }

        //バイナリファイルから読込む
        public static object LoadFromBinaryFile(string path, Type type)
        {
            // FileMode.Open throws when the file is absent; callers can check with IsThereFile
            // first.
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                var bs = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bs.Binder = new ObjectBinder(type);
                return bs.Deserialize(fs);
            }
        }
        //保存する
        public static void SaveToBinaryFile(object obj, string path)
        {
            //StreamではなくFileStreamを使う
            var fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // The stream was opened with FileMode.Create, which truncates any existing file; the
            // Close below writes the data out.
            var bs = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bs.Serialize(fs, obj);

            fs.Close();
        }
    }
    public class iniFile
    {
        /// <summary>
        /// This is the record actually written to the file. Its field names are stored in the data,
        /// so renaming one stops existing files from loading.
        /// </summary>
        [Serializable]
        class property
        {
            public int position_X;
            public int position_y;
            public System.Drawing.Font font;
            public int FontSize;
            public System.Drawing.Color MojiColor, FutiColor;
        }

        // 設定ファイルの読込みで許可する型だけを解決する
        sealed class SettingBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// A Font is stored with its style and unit enums, so both enums must be allowed
            /// alongside Font, property and Color.
            /// </summary>
            static readonly Type[] allowedTypes =
            {
                typeof(property),
                typeof(System.Drawing.Font),
                typeof(System.Drawing.FontStyle),
                typeof(System.Drawing.GraphicsUnit),
                typeof(System.Drawing.Color)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type allowed in allowedTypes)
                {
                    if (allowed.FullName == typeName)
                    {
                        return allowed;
                    }
                }
                throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
            }
        }

        /// <summary>
        /// Reused by Save and Load; Load replaces it with the deserialized record.
        /// </summary>
        private property ini = new property();

        public string iniFileName;
        public int position_x;
        public int position_y;
        public System.Drawing.Font FontName;
        public int FontSize;
        public System.Drawing.Color MojiColor, FutiColor;
        
        /// <summary>
        /// Uses the same default file name as iniObjectFile, so a file written by one class loads
        /// in the other only if its types pass that reader's binder.
        /// </summary>
        public iniFile() {
            this.iniFileName = "setting.ini";
        }
        /// <summary>
        /// Copies the public fields into the record before writing, so the file holds their values
        /// as of this call.
        /// </summary>
        public void Save()
        {
            ini.position_X = this.position_x;
            ini.position_y = this.position_y;
            ini.font = FontName;
            ini.FontSize = FontSize;
            ini.FutiColor = FutiColor;
            ini.MojiColor = MojiColor;
            SaveToBinaryFile(ini, iniFileName);
        }

        public void Load()
        {
            //　保存パスのファイルが見つからなかったら　デフォルトのデータを作りだす
            if (!System.IO.File.Exists(iniFileName)) {
                // Defaults are position (10,20), a 50-point font, black FutiColor and white
                // MojiColor. They are written to disk, so the read below follows the same path as
                // for an existing file.
                ini.position_X = 10;
                ini.position_y = 20;
                ini.font = new System.Drawing.Font("MS UI Gothic", 50);
                FontName = new System.Drawing.Font("MS UI Gothic", 50);
                ini.FontSize = 50;
                ini.FutiColor = System.Drawing.Color.Black;
                ini.MojiColor = System.Drawing.Color.White;
                SaveToBinaryFile(ini, iniFileName);
            }
            
            // The cast needs the file's root object to be property. Another allowed root, such as
            // a Font, passes the binder but throws InvalidCastException here.
            ini = (property)LoadFromBinaryFile(iniFileName);
            position_x = ini.position_X;
            position_y = ini.position_y;
            FontName = ini.font;
            FontSize = ini.FontSize;
            MojiColor = ini.MojiColor;
            FutiColor = ini.FutiColor;
        }
        
        //バイナリファイルから読込む
        public static object LoadFromBinaryFile(string path)
        {
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                var bs = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bs.Binder = new SettingBinder();
                return bs.Deserialize(fs);
            }
        }
        //保存する
        public static void SaveToBinaryFile(object obj, string path)
        {
            //StreamではなくFileStreamを使う
            var fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            var bs = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bs.Serialize(fs, obj);

            fs.Close();
        }
    }
}
