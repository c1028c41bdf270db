 /// <summary>
 /// Holds one static Hashtable visible to the whole assembly; it stays null until some code assigns
 /// it.
 /// </summary>
 internal class Module
 {
 	internal static System.Collections.Hashtable Table;
 }
