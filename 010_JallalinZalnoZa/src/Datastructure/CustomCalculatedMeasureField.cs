/*
 * Turns a user-written C# expression over a float array into a calculated measure. The text is
 * checked against a whitelist of characters and identifiers, compiled in memory into a static
 * Evaluate method, and invoked once per cell with the input values. Setting Command recompiles,
 * then either marks pending changes or notifies clones; clones subscribe through the copy
 * constructor and copy the original's settings back. GetBytes and FromBytes write and read a
 * marker-tagged byte layout holding the cube id, command, units and inputs. FromBytes also
 * rebuilds units from the original units name and sets license visibility by cube.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.CSharp;
using WelleLia.FileControl;

using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using System.Linq;
using System.Security.Cryptography;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Text;
using System.Text.RegularExpressions;

namespace Jallalin.ZalnoZa.Datastructure
{
  /// <summary>
  /// Signature of the Changed event, raised after a clone resyncs from its original.
  /// </summary>
  internal delegate void CalculatedMeasureFieldChangedHandler(CustomCalculatedMeasureField field);

  /// <summary>
  /// Defines a calculated measure field that is defined by a command.
  /// </summary>
  internal class CustomCalculatedMeasureField : CalculatedMeasureField
  {
    /// <summary>
    /// Compiled Evaluate method for the current command; it is replaced together with command so
    /// the two stay in step.
    /// </summary>
    private MethodInfo methodInfo;
    private string command = "";

    #region .ctor

    public CustomCalculatedMeasureField(string command, string fullName, uint id, bool considerBlankAsZero)
      : base(fullName, id)
    {
      // Compiling before storing means an invalid command throws ArgumentException and no object
      // is created.
      this.methodInfo = this.makeMethod(command);
      this.command = command;
      ConsiderBlankAsZero = considerBlankAsZero;
    }

    public CustomCalculatedMeasureField(CustomCalculatedMeasureField clonedFrom) :
      this(clonedFrom.Command, clonedFrom.FullName, clonedFrom.Id, clonedFrom.ConsiderBlankAsZero)
    {
      // This subscription keeps the copy in step whenever the source fires OriginalFieldChanged.
      clonedFrom.OriginalFieldChanged += this.clonedFrom_OriginalFieldChanged;
    }

    #endregion .ctor

    #region Properties

    /// <summary>
    /// Gets or sets the conversion that was derived from the model.
    /// </summary>
    public Conversion SystemConversion
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the command that will be used to calculate the values of the measure field.
    /// </summary>
    public string Command
    {
      get
      {
        return this.command;
      }
      set
      {
        // Compiling first means an invalid value throws before command or methodInfo change, so
        // the old formula stays in place.
        this.methodInfo = this.makeMethod(value);
        this.command = value;

        // While changes are suspended, only the pending flag is set. Otherwise clones subscribed
        // through the copy constructor resync immediately.
        if (this.SuspendChanges)
        {
          this.ChangesMade = true;
        }
        else
        {
          FireOriginalFieldChanged();
        }
      }
    }

    public override string UnitsName
    {
      get
      {
        // With units the base name wins and userUnitsName is ignored, though the setter still
        // writes only userUnitsName.
        if (HasUnits)
        {
          return base.UnitsName;
        }
        return this.userUnitsName;
      }
      set
      {
        this.userUnitsName = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether if blank values shouold be considered 0 or not (then they will be NaN).
    /// </summary>
    public bool ConsiderBlankAsZero
    {
      get;
      set;
    }

    public string OriginalUnitsName
    {
      get;
      set;
    }

    #endregion Properties

    #region Methods

    private static bool isAllowedExpression(string command)
    {
      // Characters that could end the statement or open blocks, strings, character literals or
      // escapes are rejected before any token check.
      if (command == null || command.IndexOfAny(new[] { ';', '{', '}', '"', '\'', '@', '#', '$', '\\', '`', '\r', '\n' }) >= 0)
      {
        return false;
      }
      HashSet<string> allowed = new HashSet<string>(typeof(Math).GetMembers(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name))
        { "values", "System", "Math", "double", "float", "int", "long", "short", "byte", "decimal", "Double", "Single", "NaN", "PositiveInfinity", "NegativeInfinity", "MaxValue", "MinValue", "Length", "true", "false" };
      // Every identifier-like token must be whitelisted: public static Math member names plus the
      // listed words. The lookbehind skips letters that follow a word character, so suffixes such
      // as 2.5f or 1e3 are not tokens. Example: Math.Sqrt(values[0]) passes, while
      // Console.Write(1) fails on Console.
      return Regex.Matches(command, @"(?<!\w)[\p{L}_]\w*").Cast<Match>().All(m => allowed.Contains(m.Value));
    }

    private MethodInfo makeMethod(string command)
    {
      if (!isAllowedExpression(command))
      {
        throw new ArgumentException("Expression cannot be evaluated, please use a valid C# expression");
      }
      CSharpCodeProvider cscp = new CSharpCodeProvider();
      CompilerParameters cplr = new CompilerParameters();
      cplr.GenerateExecutable = false;
      cplr.GenerateInMemory = true;
      cplr.OutputAssembly = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "TempModule.dll");
      cplr.TempFiles = new TempFileCollection(FilePath.UserData, false);


      // The expression becomes the body of a static method that takes float[] values and returns
      // double, so it must convert to double. Writing values[i] reads the i-th input measure.
      string module = "namespace ns{using System;class class1{public static double Evaluate(float[] values){return "
        + command + ";}}} ";
      CompilerResults compres = cscp.CompileAssemblyFromSource(cplr, module);
      // Any compile error surfaces as the same ArgumentException as a whitelist failure.
      if (compres.Errors.Count > 0)
      {
        throw new ArgumentException("Expression cannot be evaluated, please use a valid C# expression");
      }


      var assembly = compres.CompiledAssembly;

      Type t = assembly.GetType("ns.class1");
      MethodInfo mi = t.GetMethod("Evaluate");

      return mi;
    }


    public override float PerformCalculation(float[] values)
    {

      object calcValueObj;
      if (ConsiderBlankAsZero)
      {
        // A copy is filled so the caller's array keeps its NaNs. Example: inputs {4, NaN} with
        // values[0]+values[1] give 4 here and NaN otherwise.
        float[] newValues = new float[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
          if (float.IsNaN(values[i]))
          {
            newValues[i] = 0;
          }
          else
          {
            newValues[i] = values[i];
          }
        }
        calcValueObj = this.methodInfo.Invoke(null, new object[] { newValues });
      }
      else
      {
        calcValueObj = this.methodInfo.Invoke(null, new object[] { values });
      }



      // Evaluate always returns double, so the boxed result unboxes as double before narrowing to
      // float.
      float calcValue = (float)(double)calcValueObj;

      // Infinities, from division by zero or doubles beyond float range, are reported as blank
      // NaN.
      if (float.IsInfinity(calcValue))
      {
        calcValue = float.NaN;
      }

      return calcValue;
    }

    #endregion Methods

    #region Cloneable<CustomCalculatedMeasureField> Members

    internal override CubeField Clone()
    {
      // The copy constructor recompiles the command and subscribes the clone to this field;
      // cloneTo then copies inputs, units and flags.
      CustomCalculatedMeasureField retValue = new CustomCalculatedMeasureField(this);
      this.cloneTo(retValue);
      return retValue;
    }

    protected override void cloneTo(MeasureField mf)
    {
      base.cloneTo(mf);
      CustomCalculatedMeasureField ccmf = (CustomCalculatedMeasureField)mf;
      // The user units name is copied first and cleared again below when real units exist; in that
      // case the same group, units and conversion objects are shared with the clone.
      ccmf.UnitsName = this.UnitsName;
      ccmf.OriginalUnitsName = OriginalUnitsName;
      if (HasUnits)
      {
        ccmf.UnitsName = string.Empty;
        ccmf.SetUnits(this.unitsGroup_BigParent, this.units, this.activeConversion);
      }
      ccmf.ConsiderBlankAsZero = this.ConsiderBlankAsZero;
      ccmf.SystemConversion = this.SystemConversion;
    }

    #endregion Cloneable Members

    private void clonedFrom_OriginalFieldChanged(CubeField sender)
    {
      // Copies the original's settings. Assigning Command recompiles and either marks changes or
      // fires this clone's own notification, so chains of clones update in turn. Afterwards
      // Changed listeners run and the active tab reloads its data.
      if (sender is CustomCalculatedMeasureField)
      {
        CustomCalculatedMeasureField ccmf = (CustomCalculatedMeasureField)sender;

        this.Name = ccmf.Name;
        this.FullName = ccmf.FullName;
        this.Command = ccmf.Command;
        this.UnitsName = ccmf.UnitsName;
        this.ConsiderBlankAsZero = ccmf.ConsiderBlankAsZero;

        if (Changed != null)
        {
          Changed(this);
        }

        TabPanel.MainInstance.ActiveTab.Manager.RefreshData();
      }
    }

    public event CalculatedMeasureFieldChangedHandler Changed;
    /// <summary>
    /// Units name used when the field has no units of its own.
    /// </summary>
    private string userUnitsName = string.Empty;



    private void writeMeasureField(ByteWriter bw, MeasureField s)
    {
      // Layout per input: marker 150, id, an optional marker 151 with the active conversion name,
      // then the clone id as text.
      bw.WriteByte(150);
      bw.WriteUInt(s.Id);
      if (s.HasUnits && s.ActiveConversion != null)
      {
        bw.WriteByte(151);
        bw.WriteString(s.ActiveConversion.Name);
      }
      bw.WriteString(s.CloneID.ToString());
    }

    public byte[] GetBytes()
    {
      ByteWriter writer = new ByteWriter();

      // Byte layout: cube id, field id, name, command, then marker 172 with the units name or
      // marker 173 with the units and original units names. Next come the input count, each input
      // and the blank-as-zero flag. FromBytes reads the same order.
      writer.WriteInt(UserLicense.Instance.ActiveCube.Id);
      writer.WriteUInt(this.Id);
      writer.WriteString(this.Name);
      writer.WriteString(this.Command);
      if (!HasUnits)
      {
        writer.WriteByte(172);
        writer.WriteString(UnitsName);
      }
      else
      {
        writer.WriteByte(173);
        writer.WriteString(UnitsName);
        writer.WriteString(OriginalUnitsName);
      }

      writer.WriteInt(this.Measures.Count);
      foreach (MeasureField meaField in this.Measures)
      {
        writeMeasureField(writer, meaField);
      }

      writer.WriteBool(ConsiderBlankAsZero);
      return writer.GetBytes();
    }

    private static MeasureField readMeasureField(ByteReader br, bool addField)
    {
      uint id = br.ReadUInt();
      // Inputs are resolved by id in the cube structure and cloned, so this field does not hold
      // the structure's own instance. An unknown id yields null, yet its bytes are still consumed,
      // which keeps the stream aligned.
      MeasureField field = (MeasureField)CubeStructure.Structure.GetField(id);
      if (field != null)
      {
        field = (MeasureField)field.Clone();
      }
      if (br.PeekByte() == 151) // read conversion name
      {
        br.ReadByte();
        string conversionName = br.ReadString();
        if (field != null) field.ActiveConversion = field.GetConversionByName(conversionName);
      }

      string cloneID = br.ReadString();
      // The clone id must parse as a Guid, or the Guid constructor throws FormatException.
      Guid guid = new Guid(cloneID);
      if (field != null) field.CloneID = guid;
      return field;
    }



    public static CustomCalculatedMeasureField FromBytes(byte[] bytes)
    {

      ByteReader br = new ByteReader(bytes);
      int cubeID = br.ReadInt();
      uint id = br.ReadUInt();
      string name = br.ReadString();
      string command = br.ReadString();
      string unit = string.Empty;
      string origUnit = null;
      // Marker 171 carries an extra string that is read and discarded before the units name;
      // GetBytes itself writes only 172 or 173.
      if (br.PeekByte() == 171)
      {
        br.ReadByte();
        br.ReadString();
        unit = br.ReadString();
      }
      else if (br.PeekByte() == 172)  //no unit
      {
        br.ReadByte();
        unit = br.ReadString();
      }
      else if (br.PeekByte() == 173)
      {
        br.ReadByte();
        unit = br.ReadString();
        origUnit = br.ReadString();
      }
      int mfCount;
      List<MeasureField> mfList = new List<MeasureField>();
      {

        mfCount = br.ReadInt();
        for (int i = 0; i < mfCount; i++)
        {
          // Consumes the 150 marker written before each input.
          br.ReadByte();
          MeasureField mf = readMeasureField(br, false);
          mfList.Add(mf);
        }
      }
      bool considerBlankAsZero = false;
      // A zero byte leaves the flag false without being consumed, which gives the same result as
      // reading false.
      if (br.PeekByte() != 0)
      {
        considerBlankAsZero = br.ReadBool();
      }
      CustomCalculatedMeasureField ccmf = new
        CustomCalculatedMeasureField(command, name, id, considerBlankAsZero);
      ccmf.UnitsName = unit;
      ccmf.OriginalUnitsName = origUnit;
      // An original units name means the field had real units. They are looked up in the
      // Production group and cloned into a new group named after this field. The conversion whose
      // name or short name matches after trimming becomes active; with no match the conversion is
      // null.
      if (ccmf.OriginalUnitsName != null)
      {
        List<string> measureGroups = new List<string>
          {
            "Production"
          };

        foreach (string groupName in measureGroups)
        {

          Units ug = UnitsSystem.UnitsSystem.GetUnitsByName(groupName, origUnit, null);

          if (ug != null)
          {
            ccmf.UnitsName = string.Empty;
            UnitsGroup newGroup = new UnitsGroup(ccmf.FullName, true, false, null, null);
            Units newUnits = ug.Clone(newGroup);
            newUnits.MeasureFieldId = ccmf.Id;
            newGroup.Units.Add(newUnits);

            List<Conversion> lc = UnitsSystem.UnitsSystem.GetAllConversions(groupName, true);
            var newIndex = lc.FindIndex((c) => c.Name.Trim() == ccmf.OriginalUnitsName.Trim() || c.ShortName.Trim() == ccmf.OriginalUnitsName.Trim());

            ccmf.SetUnits(newGroup, newUnits, newIndex == -1 ? null : lc[newIndex]);
            ccmf.SystemConversion = newIndex == -1 ? null : lc[newIndex];
            break;
          }
        }
      }

      // Fields saved under another cube are hidden unless that cube is listed as compatible.
      if (cubeID != UserLicense.Instance.ActiveCube.Id &&
        !CubeAccess.GetCubeCompatibility().Contains(cubeID))
      {
        ccmf.LicenseState = FieldLicenseState.Hide;
      }
      else
      {
        ccmf.LicenseState = FieldLicenseState.Show;
      }
      // Inputs are attached last, in stored order, including null entries for ids that did not
      // resolve.
      ccmf.Measures.AddRange(mfList);
      return ccmf;

    }

    internal override void ApplyUpdates()
    {
      base.ApplyUpdates();
    }

    public string GetHash()
    {
      var sh = new SHA256Managed();
      // The hash covers the name, the command and, only with units, the units name, so inputs and
      // the blank flag do not change it. The UTF-16 text is digested with SHA-256 and returned as
      // 64 uppercase hex characters.
      string totstring = Name + "-" + command;
      if (this.HasUnits)
      {
        totstring += "-" + this.UnitsName;
      }

      byte[] tmpSource = Encoding.Unicode.GetBytes(totstring);
      sh.ComputeHash(tmpSource);
      return System.BitConverter.ToString(sh.Hash).Replace("-", "");
    }

    public override string GetTitle(string format, string addAfter)
    {

      StringBuilder retSB = new StringBuilder();
      // Format letters select parts: v for the name, u for units, m for calculation notes.
      // Example: format um with units t and a cumulative calculation yields t, Cumulative; format
      // m alone yields Cumulative after the leading comma and space are trimmed.
      bool hasName = format.Contains("v");
      bool hasUnit = format.Contains("u");
      bool hasMore = format.Contains("m");



      if (hasName)
      {
        retSB.Append(Name);
      }

      if (hasUnit | hasMore)
      {
        StringBuilder moreSB = new StringBuilder();
        if (hasName)
        {
          moreSB.Append(" (");
        }
        if (hasUnit)
        {
          moreSB.Append(this.UnitsName);
        }
        if (hasMore)
        {
          switch (this.Calculations.CalculationType)
          {
            case MeasureFieldCalculationType.Cumulative:
              moreSB.Append(", Cumulative");
              break;
            case MeasureFieldCalculationType.Difference:
              moreSB.Append(", Difference");
              break;
            case MeasureFieldCalculationType.DifferencePercent:
              moreSB.Append(", Difference %");
              break;
          }
          switch (this.Calculations.NormalChartType)
          {
            case MeasureFieldNormalizeType.OnMax:
              moreSB.Append(", Normalize max");
              break;
            case MeasureFieldNormalizeType.OnPoint:
              moreSB.Append(", Normalize point");
              break;
            case MeasureFieldNormalizeType.OnSum:
              moreSB.Append(", Normalize sum");
              break;
          }
          if (this.Calculations.UseSlidingAverage)
          {
            moreSB.Append(", Sliding avg");
          }
        }
        if (addAfter != null)
        {
          moreSB.Append(addAfter);
        }

        if (hasName)
        {
          moreSB.Append(")");
        }

        retSB.Append(moreSB.ToString().TrimStart(',').TrimStart(' '));
      }

      return retSB.ToString();
    }

    public void ClearUnits()
    {
      // Drops the units and group references without touching userUnitsName.
      this.units = null;
      this.unitsGroup_BigParent = null;
    }
  }
}
