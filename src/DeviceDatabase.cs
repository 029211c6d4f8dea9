/*
 * Builds a fixed, private, static list of DeviceData entries when the class is first used. Each
 * entry holds a display name, a model code and two integers. Entries are grouped by device family,
 * and every model code in a family carries the same two integers. Because the list is filled in a
 * local variable and only then assigned, the field is either null or holds the complete list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeviceDatabase
{
    /// <summary>
    /// Stays null until the static constructor below finishes, then refers to the one shared list
    /// for the life of the program.
    /// </summary>
    static List<DeviceData> devices;
    
    /// <summary>
    /// A static constructor runs once, before the first access to any static member of the class,
    /// so the list is built only once.
    /// </summary>
    static DeviceDatabase()
    {
        List<DeviceData> s = new List<DeviceData>();

        //Samsung Galaxy SIII
        s.Add(new DeviceData("Samsung Galaxy SIII", "SHV-E210", 1386, 5020));
        // The Galaxy SIII model codes repeat the same display name and the same pair of integers.
        // Only the model code tells these entries apart, and the SIII group has twelve of them.
        s.Add(new DeviceData("Samsung Galaxy SIII", "SGH-I747", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SGH-N064", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SGH-N035", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SCH-J021", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SCH-R530", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SCH-I535", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SCH-S960L", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SCH-S968C", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "GT-I968C", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "SCH-I939", 1386, 5020));
        s.Add(new DeviceData("Samsung Galaxy SIII", "GT-I930", 1386, 5020));

        //Samsung Galaxy S4
        s.Add(new DeviceData("Samsung Galaxy S4", "GT-I950", 1621, 6449));
        // The S4 group has fourteen codes, and some of them are suffixed variants of one another,
        // such as SGH-I337 and SGH-I337M.
        s.Add(new DeviceData("Samsung Galaxy S4", "SHV-E300", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SHV-E330", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SGH-I337", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SGH-M919", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SCH-I545", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SPH-L720", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SCH-R970", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "GT-I9502", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SGH-N045", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SGH-I337M", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SGH-M919V", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SCH-R970X", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S4", "SCH-R970C", 1621, 6449));

        //Samsung Galaxy S5
        s.Add(new DeviceData("Samsung Galaxy S5", "SM-G900", 1621, 6449));
        // The S5 entries reuse exactly the same two integers as the S4 entries above.
        s.Add(new DeviceData("Samsung Galaxy S5", "SM-900", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S5", "SCL23", 1621, 6449));
        s.Add(new DeviceData("Samsung Galaxy S5", "SC-04F", 1621, 6449));

        //Samsung Galaxy S6
        s.Add(new DeviceData("Samsung Galaxy S6", "SM-G920", 1649, 13668));
        // The S6 Edge sits under the S6 heading but has its own display name and its own pair of
        // integers.
        s.Add(new DeviceData("Samsung Galaxy S6 Edge", "SM-G925", 1615, 20578));

        //Samsung Galaxy Grand Prime
        s.Add(new DeviceData("Samsung Galaxy Grand Prime", "G530", 1059, 4225));

        //Samsung Galaxy J1
        s.Add(new DeviceData("Samsung Galaxy J1", "J100", 1080, 4551));

        //Motorola Moto X
        s.Add(new DeviceData("Motorola Moto X", "XT1058", 1594, 5727));
        // The Moto X codes repeat one display name and one pair of integers.
        s.Add(new DeviceData("Motorola Moto X", "XT1053", 1594, 5727));
        s.Add(new DeviceData("Motorola Moto X", "XT1052", 1594, 5727));
        s.Add(new DeviceData("Motorola Moto X", "XT1056", 1594, 5727));
        s.Add(new DeviceData("Motorola Moto X", "XT1060", 1594, 5727));
        s.Add(new DeviceData("Motorola Moto X", "XT1055", 1594, 5727));

        //Motorola Moto G (2nd Gen)
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1063", 937, 3780));
        // The Moto G (2nd Gen) group has eight codes, all sharing the same values.
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1064", 937, 3780));
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1068", 937, 3780));
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1069", 937, 3780));
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1072", 937, 3780));
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1077", 937, 3780));
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1078", 937, 3780));
        s.Add(new DeviceData("Motorola Moto G (2nd Gen)", "XT1079", 937, 3780));
        
        //LG G-Pad 8.3
        s.Add(new DeviceData("LG G-Pad 8.3", "LG-V500", 1235, 4991));

        //HTC One M9
        s.Add(new DeviceData("HTC One M9", "HTC One M9", 1649, 19870));

        //nubia
        s.Add(new DeviceData("nubia Z9 Max", "NX510J", 1628, 20295));

        // The list is published only after every Add has run, so readers of the field never see a
        // partly filled list.
        devices = s;
    }
}
