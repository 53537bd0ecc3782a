/*
 * Holds one feedback report and serializes it with ByteWriter. The output is a fixed leading byte,
 * the feedback type as one byte, five text fields, then the application's product version.
 */
using Jallalin.MeldeRo.Package;
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Package
{
    internal class FeedbackPackage : CubePackage
    {
        private byte type;
        private string name;
        private string description;
        private string instructions;
        private string behaviour;
        private string behaviourExpected;
        private string version;

        public FeedbackPackage(FeedbackType type,
                               String name,
                               String description,
                               String instructions,
                               String behaviour,
                               String behaviourExpected)
        {
            // The enum value is narrowed to one byte, so only values from 0 to 255 survive
            // unchanged.
            this.type = (byte)type;
            this.name = name;
            this.description = description;
            this.instructions = instructions;
            this.behaviour = behaviour;
            this.behaviourExpected = behaviourExpected;
            // Read once, when the object is constructed.
            version = Application.ProductVersion; 
        }

        public override byte[] ToBytes()
        {
            ByteWriter dw = new ByteWriter();
            // A receiver must read the fields in exactly this order.
            dw.WriteByte(65);
            dw.WriteByte(type);
            dw.WriteString(name);
            dw.WriteString(description);
            dw.WriteString(instructions);
            dw.WriteString(behaviour);
            dw.WriteString(behaviourExpected);
            dw.WriteString(version);
            return dw.GetBytes();
        }
    }
}
