/*
 * Loads an XML text asset from Unity Resources by file name and returns its text with any leading
 * byte-order mark removed.
 */
using UnityEngine;


using System;

using System.IO;

public class SpeedometerUIHelper
{
    public string ReadXMLFile(string FileLocation, string FileName)
    {
        string xmlString = "";
        string PathString = "" + FileLocation + "/" + FileName;

        StringReader reader = null;

        // Resources.Load wants the asset name without extension, so "Speed.xml" becomes "Speed".
        TextAsset aText = (TextAsset)Resources.Load(FileName.Replace(".xml", ""), typeof(TextAsset));
        reader = new StringReader(aText.ToString());

        // Drop the byte-order mark that TextAsset text keeps, and only that.
        if (reader.Peek() == '\uFEFF') reader.Read();
        xmlString = reader.ReadToEnd();

        return xmlString;
    }
}
