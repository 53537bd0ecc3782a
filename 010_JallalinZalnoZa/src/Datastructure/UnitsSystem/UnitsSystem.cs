/*
 * Keeps a static tree of unit definitions and answers lookups on it by measure field id, by units
 * name or by conversion name. Get loads the tree on its first call, reading the cube's .unt file
 * and merging in the user's own conversion factors. The other public queries read that same tree,
 * so Get must run before them. Top-level groups act as big parents, and each search goes
 * depth-first through a group's Units and then its Children. User factors live in conversion
 * groups named "User"; they are written to a binary file and read back with a binder that accepts
 * only a limited set of types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Jallalin.ZalnoZa.Datastructure.License;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Datastructure.UnitsSystem
{
    public class UnitsSystem
    {
        /// <summary>
        /// Saving, loading, GetAllUnits and GetAllConversions all recognise user-defined factors by
        /// this exact group name.
        /// </summary>
        private const string UserConversionGroupName = "User";

        /// <summary>
        /// Null until the first Get. After that it is reused whatever cube id later calls pass,
        /// because Get loads only while it is null.
        /// </summary>
        private static List<UnitsGroup> unitsGroups;

        public static List<UnitsGroup> UnitsGroups => unitsGroups;

        private static void loadUnits(int cubeId)
        {
            // Assigned before reading for three reasons: GetType below needs an instance, the tree
            // stays an empty list when no .unt file exists, and GetUnitsByMeasureFieldID reads it
            // during the merge.
            unitsGroups = new List<UnitsGroup>();

            // Creating the Units folder also creates the SystemFiles/<user name> folder, which
            // SaveUserConversionFactors writes into.
            var unitsFolder = Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "Units"));
            if (!Directory.Exists(unitsFolder))
            {
                Directory.CreateDirectory(unitsFolder);
            }

            var filePath = Path.Combine(unitsFolder, cubeId + ".unt");
            if (File.Exists(filePath))
            {
                var stream = new MemoryStream(File.ReadAllBytes(filePath));
                unitsGroups = new DataContractSerializer(unitsGroups.GetType()).ReadObject(stream) as List<UnitsGroup>;
                stream.Close();
            }

            // User factors are kept per cube beside the Units folder. Without that file the loaded
            // tree is returned unchanged.
            filePath = Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "UserConversionFactors - " + cubeId + ".bin"));
            if (!File.Exists(filePath))
            {
                return;
            }

            List<UserConversionFactorToSave> savedFactors;
            using (var stream = File.Open(filePath, FileMode.Open))
            {
                savedFactors = (List<UserConversionFactorToSave>)CreateFormatter().Deserialize(stream);
            }

            foreach (var savedFactor in savedFactors)
            {
                // Matches are searched only under the big parent named in the saved record, and
                // only the first match is used.
                var matchingUnits = GetUnitsByMeasureFieldID(savedFactor.unitsBigParentName, savedFactor.measureFieldId);
                if (matchingUnits.Count == 0)
                {
                    continue;
                }

                var units = matchingUnits[0];
                // An unnamed match takes the saved factors directly through
                // CreateUserConversionFactor.
                if (string.IsNullOrEmpty(units.UnitsName))
                {
                    foreach (var conversion in savedFactor.conversionGroup.Conversions)
                    {
                        units.CreateUserConversionFactor(conversion.Name, conversion.Factor);
                    }
                    continue;
                }

                // A named match is left untouched. Instead, a new unnamed Units for the same
                // measure field is added to its group with a single "User" conversion group, which
                // GetAllUnits then leaves out as user-only.
                var userUnits = new Units(string.Empty, string.Empty, units.UnitsGroup, savedFactor.measureFieldId, false);
                units.UnitsGroup.Units.Add(userUnits);

                var userGroup = new ConversionGroup(UserConversionGroupName);
                userUnits.ConversionGroups.Add(userGroup);
                foreach (var conversion in savedFactor.conversionGroup.Conversions)
                {
                    // Each saved conversion is rebuilt with its name passed as both name arguments
                    // and its factor, and it belongs to the new units.
                    userGroup.Conversions.Add(new Conversion(conversion.Name, conversion.Name, conversion.Factor, false, userUnits));
                }
            }
        }

        /// <summary>
        /// Depth-first: a group's own units are checked before its children. Returns the first
        /// units with the id, or null.
        /// </summary>
        private static Units getUnitsRecursive(List<UnitsGroup> unitsGroups, uint measureFieldId)
        {
            foreach (var group in unitsGroups)
            {
                foreach (var units in group.Units)
                {
                    if (units.MeasureFieldId == measureFieldId)
                    {
                        return units;
                    }
                }

                var found = getUnitsRecursive(group.Children, measureFieldId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the tree on first use with this cubeId. When a units entry matches, unitsGroup is
        /// its top-level ancestor, found by following Parent. Otherwise only top-level groups are
        /// compared by their own MeasureFieldId, and units stays null; with no match at all, both
        /// outputs are null.
        /// </summary>
        public static void Get(uint measureFieldId, int cubeId, out UnitsGroup unitsGroup, out Units units)
        {
            units = null;
            unitsGroup = null;

            if (unitsGroups == null)
            {
                loadUnits(cubeId);
            }

            units = getUnitsRecursive(unitsGroups, measureFieldId);
            if (units != null)
            {
                unitsGroup = units.UnitsGroup;
                while (unitsGroup.Parent != null)
                {
                    unitsGroup = unitsGroup.Parent;
                }
                return;
            }

            // There is no break, so if several top-level groups carry the id, the last one is
            // returned.
            foreach (var group in unitsGroups)
            {
                if (group.MeasureFieldId == measureFieldId)
                {
                    unitsGroup = group;
                }
            }
        }

        /// <summary>
        /// Collects units from every top-level group, depth-first, leaving out user-only units.
        /// </summary>
        public static List<Units> GetAllUnits()
        {
            var allUnits = new List<Units>();
            foreach (var group in unitsGroups)
            {
                allUnits.AddRange(getAllUnitsRecursive(new List<UnitsGroup> { group }));
            }
            return allUnits;
        }

        private static List<Units> getAllUnitsRecursive(List<UnitsGroup> unitsGroup)
        {
            var allUnits = new List<Units>();
            foreach (var group in unitsGroup)
            {
                foreach (var units in group.Units)
                {
                    // User-only means exactly one conversion group, named "User", like the units
                    // loadUnits adds for named matches. Units that have a "User" group beside
                    // other groups are kept.
                    var isUserOnly = units.ConversionGroups.Count == 1 && units.ConversionGroups[0].Name == UserConversionGroupName;
                    if (!isUserOnly)
                    {
                        allUnits.Add(units);
                    }
                }
                allUnits.AddRange(getAllUnitsRecursive(group.Children));
            }
            return allUnits;
        }

        /// <summary>
        /// Only the first top-level group whose name equals bigParentName is searched. Returns null
        /// when no group has that name or nothing inside it matches.
        /// </summary>
        public static Units GetUnitsByName(string bigParentName, string unitsName, string unitsGroup = null)
        {
            foreach (var group in unitsGroups)
            {
                if (group.Name == bigParentName)
                {
                    return getUnitsByNameRecursive(new List<UnitsGroup> { group }, unitsName, unitsGroup);
                }
            }
            return null;
        }

        private static Units getUnitsByNameRecursive(List<UnitsGroup> unitsGroup, string unitsName, string unitsGroupName = null)
        {
            // The group-name filter is applied again at every level. If any group at this level
            // has that name, only those groups are searched; otherwise all are. With groups A and
            // B, the name "B" searches only B and its children, while "C" searches both.
            IEnumerable<UnitsGroup> matchingGroups = !string.IsNullOrWhiteSpace(unitsGroupName)
                ? unitsGroup.Where(x => x.Name == unitsGroupName)
                : unitsGroup;
            IEnumerable<UnitsGroup> groupsToSearch = matchingGroups.Any() ? matchingGroups : unitsGroup;

            foreach (var group in groupsToSearch)
            {
                foreach (var units in group.Units)
                {
                    // A units entry matches by its own UnitsName or by the ConversionName of any
                    // conversion in any of its conversion groups.
                    if (units.UnitsName == unitsName || containsConversionWithName(units.ConversionGroups, unitsName))
                    {
                        return units;
                    }
                }

                var found = getUnitsByNameRecursive(group.Children, unitsName, unitsGroupName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static bool containsConversionWithName(List<ConversionGroup> conversionGroups, string unitsName)
        {
            foreach (var group in conversionGroups)
            {
                if (group.Conversions.Find(conv => conv.ConversionName == unitsName) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every match under the named big parent, and an empty list, never null, when
        /// nothing matches.
        /// </summary>
        public static List<Units> GetUnitsByMeasureFieldID(string bigParentName, long measureFiedlId)
        {
            foreach (var group in unitsGroups)
            {
                if (group.Name == bigParentName)
                {
                    return getUnitsByMeasureFieldRecursive(new List<UnitsGroup> { group }, measureFiedlId);
                }
            }
            return new List<Units>();
        }

        private static List<Units> getUnitsByMeasureFieldRecursive(List<UnitsGroup> unitsGroup, long measureFiedlId)
        {
            var result = new List<Units>();
            foreach (var group in unitsGroup)
            {
                foreach (var units in group.Units)
                {
                    if (units.MeasureFieldId == measureFiedlId)
                    {
                        result.Add(units);
                    }
                }
                result.AddRange(getUnitsByMeasureFieldRecursive(group.Children, measureFiedlId));
            }
            return result;
        }

        /// <summary>
        /// FileMode.Create rewrites the cube's whole file from the current tree, so factors removed
        /// from the tree also disappear from the file. The target folder must already exist, which
        /// loadUnits ensures.
        /// </summary>
        public static void SaveUserConversionFactors(int cubeId)
        {
            var factorsToSave = new List<UserConversionFactorToSave>();
            saveUserConversionFactorsRecursive(unitsGroups, ref factorsToSave);

            var filePath = Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "UserConversionFactors - " + cubeId + ".bin"));
            using (var stream = File.Open(filePath, FileMode.Create))
            {
                CreateFormatter().Serialize(stream, factorsToSave);
            }
        }

        private static void saveUserConversionFactorsRecursive(List<UnitsGroup> ugs, ref List<UserConversionFactorToSave> userConversionFactorsToSave)
        {
            foreach (var group in ugs)
            {
                foreach (var units in group.Units)
                {
                    foreach (var conversionGroup in units.ConversionGroups)
                    {
                        if (conversionGroup.Name == UserConversionGroupName)
                        {
                            // Each "User" group is saved with its units' measure field id and the
                            // name of its top-level group. These are the two keys loadUnits uses
                            // to find the units again.
                            userConversionFactorsToSave.Add(new UserConversionFactorToSave(conversionGroup, units.MeasureFieldId, units.UnitsGroup.BigParent.Name));
                        }
                    }
                }
                saveUserConversionFactorsRecursive(group.Children, ref userConversionFactorsToSave);
            }
        }

        /// <summary>
        /// Returns an empty list when no top-level group has the given name.
        /// </summary>
        public static List<Conversion> GetAllConversions(string bigParentName, bool includeUserOwnConversions)
        {
            var conversions = new List<Conversion>();
            foreach (var group in unitsGroups)
            {
                if (group.Name == bigParentName)
                {
                    getAllConversionsRecursive(group, ref conversions, includeUserOwnConversions);
                    return conversions;
                }
            }
            return conversions;
        }

        private static void getAllConversionsRecursive(UnitsGroup ug, ref List<Conversion> conversions, bool includeUserOwnConversions)
        {
            // Children are visited before the group's own units, so deeper conversions come first
            // in the list.
            foreach (var child in ug.Children)
            {
                getAllConversionsRecursive(child, ref conversions, includeUserOwnConversions);
            }

            foreach (var units in ug.Units)
            {
                // Only unnamed units contribute conversions.
                if (!string.IsNullOrEmpty(units.UnitsName))
                {
                    continue;
                }

                foreach (var conversionGroup in units.ConversionGroups)
                {
                    // "User" groups are added only when includeUserOwnConversions is true.
                    if (includeUserOwnConversions || conversionGroup.Name != UserConversionGroupName)
                    {
                        conversions.AddRange(conversionGroup.Conversions);
                    }
                }
            }
        }

        /// <summary>
        /// True when any units anywhere in the tree has the field's Id as its MeasureFieldId.
        /// </summary>
        public static bool IsAUnit(MeasureField measureField)
        {
            return isAUnitRecursive(measureField, unitsGroups);
        }

        private static bool isAUnitRecursive(MeasureField measureField, List<UnitsGroup> ugs)
        {
            foreach (var group in ugs)
            {
                foreach (var units in group.Units)
                {
                    if (units.MeasureFieldId == measureField.Id)
                    {
                        return true;
                    }
                }

                if (isAUnitRecursive(measureField, group.Children))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both reading and writing of the factors file use this formatter, so types are resolved
        /// only through the binder below.
        /// </summary>
        private static BinaryFormatter CreateFormatter()
        {
            return new BinaryFormatter { Binder = new ConversionFactorsBinder() };
        }

        private sealed class ConversionFactorsBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the name with Type.GetType. It throws a SerializationException when the
            /// type cannot be found or is not allowed, which ends the whole Deserialize call.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Unexpected type in user conversion factors file: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, so Guid[] passes.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                // A generic type passes only when its definition is Nullable<>, comes from
                // System.Collections.Generic or System.Collections.ObjectModel, or is an own type,
                // and every type argument passes as well. List<UserConversionFactorToSave> passes;
                // a List of any type outside these sets fails.
                if (type.IsGenericType)
                {
                    var definition = type.GetGenericTypeDefinition();
                    var definitionAllowed = definition == typeof(Nullable<>)
                        || definition.Namespace == "System.Collections.Generic"
                        || definition.Namespace == "System.Collections.ObjectModel"
                        || IsOwnType(definition);
                    return definitionAllowed && type.GetGenericArguments().All(IsAllowed);
                }

                // Non-generic types pass when they are own types, primitives, enums, string,
                // decimal, DateTime or Guid.
                return IsOwnType(type)
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(DateTime)
                    || type == typeof(Guid);
            }

            /// <summary>
            /// Own types are those in this assembly or in any namespace starting with "Jallalin.".
            /// </summary>
            private static bool IsOwnType(Type type)
            {
                return type.Assembly == typeof(UnitsSystem).Assembly
                    || (type.Namespace != null && type.Namespace.StartsWith("Jallalin."));
            }
        }
    }

    /// <summary>
    /// BinaryFormatter writes all three public fields, including the whole ConversionGroup graph.
    /// Every type that graph reaches must therefore be serializable and must pass the binder when
    /// the file is read back.
    /// </summary>
    [Serializable]
    internal class UserConversionFactorToSave
    {
        public ConversionGroup conversionGroup;
        public long measureFieldId;
        public string unitsBigParentName;

        public UserConversionFactorToSave(ConversionGroup conversionGroup, long measureFieldId, string unitsBigParentName)
        {
            this.conversionGroup = conversionGroup;
            this.measureFieldId = measureFieldId;
            this.unitsBigParentName = unitsBigParentName;
        }
    }
}
