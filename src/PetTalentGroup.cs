/*
 * The talent groups of a pet kind, read from repeated Group elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The talent groups of a pet.
/// </summary>
[Serializable]
public class PetTalentGroup
{
    [XmlElement("Group")]
    public List<PetTalentIInfo> groups = new List<PetTalentIInfo>();

    /// <summary>
    /// Scans in order and returns the first entry whose Group matches; null when none matches or
    /// the list is empty.
    /// </summary>
    public PetTalentIInfo GetTalentInfo(int group)
    {
        for (int i = 0; i < groups.Count; i++)
        {
            if (groups[i].Group == group)
                return groups[i];
        }
        return null;
    }
}
