/*
 * Generates C# source text for saving and loading one class. Lookup reflects the class named by
 * className and builds a SaveFieldHelper per field, keeping earlier settings for names it already
 * knows. Each helper turns its doSave flag, holder kind and save kind into a declaration, a save
 * line and a load line by filling placeholder words. GetWholeEverything assembles those pieces
 * with the creation code and swaps them into the text of saveTemplate. classType adds handling for
 * "mono", "scriptableObject" or an empty value.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Reflection;

public class TestSavingSingleObject : ScriptableObject {
    /// <summary>
    /// One helper per reflected field, edited per field and rebuilt by Lookup; GetField and every
    /// Create method loop over it, so it must be non-null.
    /// </summary>
    public SaveFieldHelper[] fields;
    public TextAsset saveTemplate;
    /// <summary>
    /// Name as Type.GetType resolves it, with '+' before a nested class name; the generators turn
    /// '+' into '.' for C# source and drop it for identifiers.
    /// </summary>
    public string className;
    public string classType ;
    /// <summary>
    /// Raw text placed ahead of the generated field declarations; it goes in after the LOADEDTYPE
    /// and SAVEDTYPE swaps, so only LISTNAME inside it is still replaced.
    /// </summary>
    [TextArea]
    public string supplementalDeclarations;
    
    public void Lookup(bool getPrivateFields) {

        // Only instance fields are listed, so static fields never get a helper; the second lookup
        // replaces the first when private fields are wanted.
        FieldInfo[] fi = Type.GetType(className).GetFields(BindingFlags.Instance | BindingFlags.Public);
        if (getPrivateFields) {
            fi = Type.GetType(className).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        SaveFieldHelper[] newhelpers = new SaveFieldHelper[fi.Length];
        for (int i = 0; i < fi.Length; i++) {
            string fieldName = fi[i].Name;
            // A helper with the same name is reused, so doSave and the chosen kinds survive a new
            // lookup; fields no longer on the type are dropped because only reflected names enter
            // the new array.
            newhelpers[i] = GetField(fieldName);
            if (newhelpers[i] == null) {
                // New fields start with doSave false, so they emit nothing until turned on.
                newhelpers[i] = new SaveFieldHelper().Auto(fi[i]);
            }
        }
        fields = newhelpers;
    }



    public SaveFieldHelper GetField(string name) {
        // Linear search returning the first match; null means no helper has this name yet.
        for (int i = 0; i < fields.Length; i++) {
            if (fields[i].fieldName == name) {
                return fields[i];
            }
        }
        return null;
    }

    public string CreateSave() {
        string sav = "";
        for (int i = 0; i < fields.Length; i++) {
            SaveFieldHelper f = fields[i];
            if (f.doSave) {
                sav += f.Replace(f.GetSave());
            }
        }
        // A ScriptableObject also has its name copied into the save class's name field, which
        // CreateDeclarations adds for the same classType.
        if (classType == "scriptableObject") {
            sav += "name = src.name;\n";
        }
        return sav;
    }
    public string CreateCreate() {
        string loa = "";

        // Any other classType leaves loa empty, so *CREATEOBJECT* is replaced with nothing. For
        // className "Outer+Inner" and an empty classType the result is "new Outer.Inner();".
        if (classType == "mono") {
            loa = "new GameObject().AddComponent<LOADEDTYPE>();";
        }
        if (classType == "scriptableObject") {
            loa = "ScriptableObject.CreateInstance<LOADEDTYPE>();" +
                "\ndest.name = name;";
        } if (classType == "") {
            loa = "new LOADEDTYPE();";
        }
        return loa.Replace("LOADEDTYPE", className.Replace("+", "."));
    }

    public string CreateLoad() {
        string loa = "";
        for (int i = 0; i < fields.Length; i++) {
            SaveFieldHelper f = fields[i];
            if (f.doSave) {
                loa += f.Replace(f.GetLoad());
            }
        }
        if (classType == "scriptableObject") {
            loa += "dest.name = name;\n";
        }
        return loa;
    }

    public string CreateDeclarations() {
        string dec = "";
        dec += supplementalDeclarations;
        dec += "\n";
        for (int i = 0; i < fields.Length; i++) {
            SaveFieldHelper f =fields[i];
            if (f.doSave) {
                // Example: a saved enum field named mood becomes "public int mood;", with
                // overrideSaveName in place of mood when one is set.
                dec += f.Replace(
                    "public FIELDTYPE FIELDNAMESAVETIME;\n"
                    );
            }
        }
        if (classType == "scriptableObject") {
            dec += "public string name;\n";
        }
        return dec;
    }





    //this is the method we call from an editor class.
    //it calls all the others, and mixes in the full text of the save template.
    //ie. We get the save template, and run ctrlF - Replace for all the special bits.
    // This is the meat of it.
    public string GetWholeEverything() {
        string everything;

        everything = saveTemplate.text;

        // For className "Outer+Inner": ln is "listOfOuterInner", scriptName is "Outer.Inner" and
        // saveName is "OuterInner_Save"; the helpers build the same list and save names for their
        // own field types.
        string ln = "listOf" + className.Replace("+", "").Replace(".", "");
        string scriptName = className.Replace("+", ".");
        string saveName = className.Replace("+", "").Replace(".", "") + "_Save";

        string dec = CreateDeclarations();
        string saveString = CreateSave();
        string loadString = CreateLoad();
        string creation = CreateCreate();

        // Order matters: LOADEDTYPE and SAVEDTYPE are swapped in the template before the generated
        // blocks go in, and the helper and creation blocks already resolved their own placeholders
        // for their types, so these two swaps leave field-level types alone. LISTNAME runs after
        // insertion and can still hit text inside the blocks.
        return everything
            .Replace("LOADEDTYPE", scriptName)
            .Replace("SAVEDTYPE", saveName)
            .Replace("*DECLARE*", dec)
            .Replace("*SAVE*", saveString)
            .Replace("*LOAD*", loadString)
            .Replace("LISTNAME", ln)
            .Replace("*CREATEOBJECT*", creation)
            ;
    }

    [Serializable]
    public class SaveFieldHelper {
        public string fieldName;
        /// <summary>
        /// When non-empty, used as the field's name in the save class in place of fieldName.
        /// </summary>
        public string overrideSaveName;
        public string type;

        public bool doSave;
        public bool decided;

        /// <summary>
        /// holderType tells whether the field is one value, a List or an array; saveType chooses
        /// how each element is stored in the save class.
        /// </summary>
        public HolderType holderType;
        public SaveType saveType;


        public enum HolderType { single, list, array }
        public enum SaveType { value, saveReference, saveObject, enumInt }


        public SaveFieldHelper Auto(FieldInfo f) {
            fieldName = f.Name;
            // Type.ToString gives the CLR name, such as "System.Int32", "Outer+Inner" or
            // "System.Collections.Generic.List`1[Outer+Inner]", and the other methods parse this
            // string.
            type = f.FieldType.ToString();

            doSave = false;
            return this;
        }
        /// <summary>
        /// Decides the type of the field in the save class. References are stored as strings, and
        /// saved objects and enums as ints. A value list is stored as an array, but a value array
        /// falls through and keeps its original type, written with "." for nested classes.
        /// </summary>
        public string GetSavedTypeString() { 
            if (holderType == HolderType.single) {
                if (saveType == SaveType.value) {
                    return GetActualTypeString();
                }
                if (saveType == SaveType.saveReference) {
                    return "string";
                }
                if (saveType == SaveType.saveObject) {
                    return "int";
                }
                if (saveType == SaveType.enumInt) {
                    return "int";
                }
            }
            if (holderType == HolderType.list && saveType == SaveType.value) {
                return "CLASS[]".Replace("CLASS", GetActualTypeString());
            }
            if (holderType == HolderType.list || holderType == HolderType.array) {
                if (saveType == SaveType.saveReference) {
                    return "string[]";
                }
                if (saveType == SaveType.saveObject) {
                    return "int[]";
                }
                if (saveType == SaveType.enumInt) {
                    return "int[]";
                }
            }
            return type.Replace("+",".");
        }
        public string GetActualTypeString() {
            // For a list, "System.Collections.Generic.List`1[Outer+Inner]" loses the prefix and
            // the closing bracket and ends as "Outer.Inner"; for an array, "Outer+Inner[]" also
            // becomes "Outer.Inner".
            string x = type;
            if (holderType == HolderType.list) {
                x = x.Replace("System.Collections.Generic.List`1[", "").Replace("]", "");
            }
            if (holderType == HolderType.array) {
                x = x.Replace("[]", "");
            }
            // The keyword mapping checks the whole original type string, so it applies only to
            // single fields; an Int32 list or array element stays "System.Int32".
            if (type == "System.Int32") {
                return "int";
            }
            if (type == "System.Boolean") {
                return "bool";
            }
            return x.Replace("+",".");
        }
        public string GetSave() {
            // Returns one statement template that copies from src into the save object; Replace
            // fills in the names and types afterwards.
            if (saveType == SaveType.value && holderType == HolderType.single) {
                return "FIELDNAMESAVETIME = src.FIELDNAMERUNTIME;\n";
            }
            // A null list stays null; otherwise it is copied out with ToArray to match the array
            // declared by GetSavedTypeString.
            if (saveType == SaveType.value && holderType == HolderType.list) {
                return "FIELDNAMESAVETIME = src.FIELDNAMERUNTIME == null?null:src.FIELDNAMERUNTIME.ToArray();\n";
            }
            if (saveType == SaveType.saveObject) {
                if (holderType == HolderType.list) {
                    return "FIELDNAMESAVETIME = sm.GetSavedObjects_FromList<LOADEDTYPE>(src.FIELDNAMERUNTIME);\n";
                }
                if (holderType == HolderType.single) {
                    return "FIELDNAMESAVETIME = sm.GetSaved (src.FIELDNAMERUNTIME);\n";
                }
                if (holderType == HolderType.array) {
                    return "FIELDNAMESAVETIME = sm.GetSavedObjects_FromArray<LOADEDTYPE>(src.FIELDNAMERUNTIME);\n";
                }
            }
            if (saveType == SaveType.enumInt) {
                if (holderType == HolderType.single) {
                    return "FIELDNAMESAVETIME = (int)src.FIELDNAMERUNTIME;\n";
                }
                // Enum lists and arrays are cast element by element into an int array; a null
                // source becomes an empty array rather than null.
                if (holderType == HolderType.list) {
                    return "FIELDNAMESAVETIME = src.FIELDNAMERUNTIME == null ? new int[0]: new int[src.FIELDNAMERUNTIME.Count];for (int i = 0; i < FIELDNAMESAVETIME.Length; i++) {FIELDNAMESAVETIME[i] = (int)src.FIELDNAMERUNTIME[i];}";
                }
                if (holderType == HolderType.array) {
                    return "FIELDNAMESAVETIME = src.FIELDNAMERUNTIME == null ? new int[0]: new int[src.FIELDNAMERUNTIME.Length];for (int i = 0; i < FIELDNAMESAVETIME.Length; i++) {FIELDNAMESAVETIME[i] = (int)src.FIELDNAMERUNTIME[i];}";
                }
            }
            if (saveType == SaveType.saveReference) {
                if (holderType == HolderType.single) {
                    return "FIELDNAMESAVETIME = GetRef(src.FIELDNAMERUNTIME);\n";
                }
                if (holderType == HolderType.list) {
                    return "FIELDNAMESAVETIME = GetRefs_FromList<LOADEDTYPE>(src.FIELDNAMERUNTIME);\n";
                }
                if (holderType == HolderType.array) {
                    return "FIELDNAMESAVETIME = GetRefs_FromArray<LOADEDTYPE>(src.FIELDNAMERUNTIME);\n";
                }
            }



            // Value arrays and any other combination not matched above get a plain assignment.
            return "FIELDNAMESAVETIME = src.FIELDNAMERUNTIME;\n";
        }

        /// <summary>
        /// Mirror of GetSave that writes the save object back into dest; LOADEDTYPE here means the
        /// field's element type.
        /// </summary>
        public string GetLoad() {
            if (saveType == SaveType.value && holderType == HolderType.single) {
                return "dest.FIELDNAMERUNTIME = FIELDNAMESAVETIME;\n";
            }
            // A null saved array skips the block and leaves dest's field as it was; otherwise a
            // fresh list is filled.
            if (saveType == SaveType.value && holderType == HolderType.list) {
                return
                    "if (FIELDNAMESAVETIME != null)" +
                        "{dest.FIELDNAMERUNTIME = new List<LOADEDTYPE>();\n" +
                "for (int i = 0; i < FIELDNAMESAVETIME.Length; i++){\n" +
                "\tdest.FIELDNAMERUNTIME.Add(FIELDNAMESAVETIME[i]);\n" +
                "}}\n";
            }

            if (saveType == SaveType.saveObject) {
                if (holderType == HolderType.list) {
                    // OBJECTLISTNAME becomes listOf plus the element type without dots, naming the
                    // collection passed as the second argument.
                    return "dest.FIELDNAMERUNTIME = sm.GetLoadedObjects_ToList<LOADEDTYPE,SAVEDTYPE> (FIELDNAMESAVETIME,SD().OBJECTLISTNAME);\n";
                }

                if (holderType == HolderType.single) {
                    return "dest.FIELDNAMERUNTIME = sm.GetLoadedObject<LOADEDTYPE,SAVEDTYPE> (FIELDNAMESAVETIME,SD().OBJECTLISTNAME);\n";
                }
                if (holderType == HolderType.array) {
                    return "dest.FIELDNAMERUNTIME = sm.GetLoadedObjects_ToArray<LOADEDTYPE,SAVEDTYPE> (FIELDNAMESAVETIME,SD().OBJECTLISTNAME);\n";
                }

            }
            if (saveType == SaveType.enumInt) {
                if (holderType == HolderType.single) {
                    return "dest.FIELDNAMERUNTIME = (LOADEDTYPE)FIELDNAMESAVETIME;\n";
                }
                // A null saved array yields an empty list here and an empty array below, not null.
                if (holderType == HolderType.list) {
                    return "dest.FIELDNAMERUNTIME = " +
                        "new List<LOADEDTYPE>();for (int i = 0; i < (FIELDNAMESAVETIME == null?0:FIELDNAMESAVETIME.Length); i++) " +
                        "{dest.FIELDNAMERUNTIME.Add((LOADEDTYPE)FIELDNAMESAVETIME[i]);}\n";
                }
                if (holderType == HolderType.array) {
                    return "dest.FIELDNAMERUNTIME = " +
                        "new LOADEDTYPE[FIELDNAMESAVETIME == null?0:FIELDNAMESAVETIME.Length];for (int i = 0; i < dest.FIELDNAMERUNTIME.Length; i++) " +
                        "{dest.FIELDNAMERUNTIME[i] = (LOADEDTYPE)FIELDNAMESAVETIME[i];}\n";
                }
            }
            if (saveType == SaveType.saveReference) {
                if (holderType == HolderType.single) {
                    return "dest.FIELDNAMERUNTIME = (LOADEDTYPE)LoadRef(FIELDNAMESAVETIME);\n";
                }
                if (holderType == HolderType.list) {
                    return "dest.FIELDNAMERUNTIME = LoadRefs_ToList<LOADEDTYPE>(FIELDNAMESAVETIME);\n";
                }
                if (holderType == HolderType.array) {
                    return "dest.FIELDNAMERUNTIME = LoadRefs_ToArray<LOADEDTYPE>(FIELDNAMESAVETIME);\n";
                }
            }



            // Value arrays land here and are assigned back as they are.
            return "dest.FIELDNAMERUNTIME = FIELDNAMESAVETIME;\n";
        }

        public string GetObjectListName() {
           
                // Example: element type "Outer.Inner" gives "listOfOuterInner"; a single Int32
                // field gives "listOfint" because of the keyword mapping.
                return "listOf" + GetActualTypeString().Replace(".","");
            
        }
        public string GetSavedTypeName() {
            return GetActualTypeString().Replace(".", "") + "_Save";
        }

           
        public string Replace(string s) {
            // Applied to every template from GetSave, GetLoad and CreateDeclarations; each
            // placeholder takes this field's value, for example FIELDNAMERUNTIME becomes fieldName
            // and FIELDTYPE becomes GetSavedTypeString().
            return s.Replace("FIELDNAMERUNTIME", fieldName)
                .Replace("FIELDNAMESAVETIME", GetSaveableFieldName())
                .Replace("LOADEDTYPE", GetActualTypeString())
                .Replace("OBJECTLISTNAME", GetObjectListName())
                .Replace("SAVEDTYPE", GetSavedTypeName())
                .Replace("FIELDTYPE", GetSavedTypeString())
                ;
        }

        private string GetSaveableFieldName() {
            if (string.IsNullOrEmpty(overrideSaveName)) {
                return fieldName;
            } else {
                return overrideSaveName;
            }
        }
    }
}
