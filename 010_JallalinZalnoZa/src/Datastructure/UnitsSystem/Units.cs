using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Jallalin.ZalnoZa.Datastructure.License;

namespace Jallalin.ZalnoZa.Datastructure.UnitsSystem
{
    /// <summary>
    /// A named group of units (e.g. "Production"), read from the cube's .unt file. Groups nest;
    /// the top one is the BigParent whose name the units system looks groups up by.
    /// </summary>
    [DataContract(IsReference = true)]
    public class UnitsGroup
    {
        [DataMember] private string name;
        [DataMember] private bool? showOnlyInAdvanced;
        [DataMember] private long measureFieldId;
        [DataMember] private UnitsGroup parent;
        [DataMember] private List<UnitsGroup> children = new List<UnitsGroup>();
        [DataMember] private List<Units> units = new List<Units>();
        [DataMember] private Units activeUnits;

        /// <param name="name">The group's name.</param>
        /// <param name="standalone">True for a group built for one field (a calculated measure); it gets no parent.</param>
        /// <param name="showOnlyInAdvanced">Shown only when advanced units are switched on.</param>
        /// <param name="parent">The enclosing group, null at the top.</param>
        /// <param name="measureFieldId">The measure standing for the whole group, if any.</param>
        public UnitsGroup(string name, bool standalone, bool showOnlyInAdvanced, UnitsGroup parent = null, long? measureFieldId = null)
        {
            this.name = name;
            this.showOnlyInAdvanced = showOnlyInAdvanced;
            this.parent = standalone ? null : parent;
            this.measureFieldId = measureFieldId ?? 0;
            if (this.parent != null)
            {
                this.parent.Children.Add(this);
            }
        }

        public string Name => name;
        public bool? ShowOnlyInAdvanced => showOnlyInAdvanced;
        public long MeasureFieldId => measureFieldId;
        public UnitsGroup Parent => parent;
        public List<UnitsGroup> Children => children ?? (children = new List<UnitsGroup>());
        public List<Units> Units => units ?? (units = new List<Units>());

        /// <summary>The top-level group above this one (itself at the top).</summary>
        public UnitsGroup BigParent
        {
            get
            {
                var group = this;
                while (group.parent != null)
                {
                    group = group.parent;
                }
                return group;
            }
        }

        /// <summary>The units marked default in this group or below, else the first found.</summary>
        public Units DefaultUnits
        {
            get
            {
                var all = allUnits();
                return all.Find(u => u.IsDefault) ?? (all.Count > 0 ? all[0] : null);
            }
        }

        /// <summary>The units the user picked last for this group; the default until then.</summary>
        public Units ActiveUnits
        {
            get { return activeUnits ?? DefaultUnits; }
            set { activeUnits = value; }
        }

        /// <summary>True when a units entry here or below has a measure in that licence state.</summary>
        public bool HasUnitsWithLicenseState(FieldLicenseState state)
        {
            return allUnits().Exists(u => u.MeasureField != null && u.MeasureField.LicenseState == state);
        }

        private List<Units> allUnits()
        {
            var result = new List<Units>(Units);
            foreach (var child in Children)
            {
                result.AddRange(child.allUnits());
            }
            return result;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// One unit of a group (e.g. "kbbl/d"), bound to the cube measure that delivers values in it,
    /// with the conversions that rescale those values.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Units
    {
        [DataMember] private string unitsName;
        [DataMember] private string shortName;
        [DataMember] private UnitsGroup unitsGroup;
        [DataMember] private long measureFieldId;
        [DataMember] private bool isDefault;
        [DataMember] private List<ConversionGroup> conversionGroups = new List<ConversionGroup>();

        public Units(string unitsName, string shortName, UnitsGroup unitsGroup, long measureFieldId, bool isDefault)
        {
            this.unitsName = unitsName;
            this.shortName = shortName;
            this.unitsGroup = unitsGroup;
            this.measureFieldId = measureFieldId;
            this.isDefault = isDefault;
        }

        public string UnitsName => unitsName;
        public string ShortName => shortName;
        public bool IsDefault => isDefault;
        public UnitsGroup UnitsGroup => unitsGroup;
        public List<ConversionGroup> ConversionGroups => conversionGroups ?? (conversionGroups = new List<ConversionGroup>());

        public long MeasureFieldId
        {
            get { return measureFieldId; }
            set { measureFieldId = value; }
        }

        /// <summary>The cube's measure for these units, or null when the cube has none.</summary>
        public MeasureField MeasureField
        {
            get { return CubeStructure.Structure == null ? null : CubeStructure.Structure.GetField((uint)measureFieldId) as MeasureField; }
        }

        /// <summary>The conversion marked default, else the first one, else null (values stay as delivered).</summary>
        public Conversion GetDefaultConversion()
        {
            Conversion first = null;
            foreach (var group in ConversionGroups)
            {
                foreach (var conversion in group.Conversions)
                {
                    if (conversion.IsDefault)
                    {
                        return conversion;
                    }
                    if (first == null)
                    {
                        first = conversion;
                    }
                }
            }
            return first;
        }

        /// <summary>A copy in another group, with copies of the conversions bound to the copy.</summary>
        public Units Clone(UnitsGroup group)
        {
            var clone = new Units(unitsName, shortName, group, measureFieldId, isDefault);
            foreach (var conversionGroup in ConversionGroups)
            {
                var groupClone = new ConversionGroup(conversionGroup.Name);
                foreach (var conversion in conversionGroup.Conversions)
                {
                    groupClone.Conversions.Add(new Conversion(conversion.Name, conversion.ShortName, conversion.Factor, conversion.IsDefault, clone));
                }
                clone.ConversionGroups.Add(groupClone);
            }
            return clone;
        }

        /// <summary>
        /// Adds a user-defined conversion to the "User" conversion group (made when missing), or
        /// sets the factor of the user conversion of that name.
        /// </summary>
        public Conversion CreateUserConversionFactor(string name, float factor)
        {
            var userGroup = ConversionGroups.Find(g => g.Name == "User");
            if (userGroup == null)
            {
                userGroup = new ConversionGroup("User");
                ConversionGroups.Add(userGroup);
            }
            var conversion = userGroup.Conversions.Find(c => c.Name == name);
            if (conversion == null)
            {
                conversion = new Conversion(name, name, factor, false, this);
                userGroup.Conversions.Add(conversion);
            }
            else
            {
                conversion.Factor = factor;
            }
            return conversion;
        }

        public override string ToString()
        {
            return unitsName;
        }
    }

    /// <summary>A titled set of conversions of one units entry; the title heads it in the units menu.</summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class ConversionGroup
    {
        [DataMember] private string name;
        [DataMember] private List<Conversion> conversions = new List<Conversion>();

        public ConversionGroup(string name)
        {
            this.name = name;
        }

        public string Name => name;
        public List<Conversion> Conversions => conversions ?? (conversions = new List<Conversion>());

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Rescales a measure's values into another unit: every value is multiplied by Factor (see
    /// MeasureField.ActiveConversion).
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Conversion
    {
        [DataMember] private string name;
        [DataMember] private string shortName;
        [DataMember] private float factor;
        [DataMember] private bool isDefault;
        // The user factors file stores only names and factors; the units are found again on load.
        [NonSerialized] [DataMember] private Units units;

        public Conversion(string name, string shortName, float factor, bool isDefault, Units units)
        {
            this.name = name;
            this.shortName = shortName;
            this.factor = factor;
            this.isDefault = isDefault;
            this.units = units;
        }

        public string Name => name;
        public string ShortName => shortName;
        public string ConversionName => name;
        public bool IsDefault => isDefault;
        public Units Units => units;

        public float Factor
        {
            get { return factor; }
            set { factor = value; }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
