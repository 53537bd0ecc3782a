/*
 * Abstract base for entries in the tool panel lists. Each entry holds a linked CubeField or plain
 * text, selection, hover and drag flags, its bounds and nesting level, and rectangles where Draw
 * implementations place the expand glyph and the icon. Setting Text measures it with the default
 * font and sets Height from it. Setting X, Y, Width, Height or Level recomputes the icon
 * rectangles. Changing ActiveList keeps the parent's set of active children up to date, and two
 * items are equal by field Id.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Datastructure.License;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    internal abstract class ToolPanelItem
    {
        #region Events

            /// <summary>
            /// Raised through fireItemRequestInvalidation, which does nothing when there are no
            /// subscribers.
            /// </summary>
            public event ItemRequestInvalidationHandler ItemRequestInvalidation;

        #endregion
        #region Fields

            /// <summary>
            /// Null for top-level items. ToolPanel sets it only for items nested inside a
            /// hierarchy.
            /// </summary>
            private ItemHierarchy parent;

            protected ItemDesign design = DesignLibrary.ItemDesign;
            protected ItemImages images = ImageLibrary.ItemImages;
            protected ItemIcons icons = ImageLibrary.ItemIcons;

            protected string text;

            protected bool selected;
            protected bool mouseOver;

            protected int level;
            protected int textWidth;  
            protected int textHeight;
            protected int x;
            protected int y;
            protected int width;
            protected int height;

            protected FieldPosition activeList = FieldPosition.NotActive;
            protected bool draggable = true;

            protected CubeField field;

            protected Rectangle iconGroup;
            protected Rectangle icon;

            protected List<MemberField> matchingMembers = new List<MemberField>();
            protected bool filteredOnMembers = false;

        #endregion
        #region Constructors

            /// <summary>
            /// Setting Field also sets Text, and through Text the Height.
            /// </summary>
            internal ToolPanelItem(CubeField field)
            {
                Field = field;
            }

            internal ToolPanelItem(string text)
            {
                Text = text;
            }

        #endregion
        #region Constructor stuff

            internal List<MemberField> MatchingMembers
            {
                get { return matchingMembers; }
                set { matchingMembers = value; }
            }
            
            internal bool FilteredOnMembers
            {
                get { return filteredOnMembers; }
                set { filteredOnMembers = value; }
            }

        #endregion
        #region Properties



            internal ItemHierarchy Parent
            {
                get { return parent; }
                set { parent = value; }
            }

            internal int X
            {
                get { return x; }
                set
                {
                    x = value;
                    CalculateIconRectangle();
                }
            }

            internal int Y
            {
                get { return y; }
                set
                {
                    y = value;
                    CalculateIconRectangle();
                }
            }
        
            internal int Width
            {
                get { return width; }
                set
                {
                    // A negative value is ignored and the old width is kept. Level does the same
                    // below.
                    if (value >= 0)
                    {
                        width = value;
                        CalculateIconRectangle();
                    }
                }
            }

            internal int Height
            {
                get { return height; }
                private set
                {
                    if (value >= 0)
                    {
                        height = value;
                        CalculateIconRectangle();
                    }
                }
            }

            /// <summary>
            /// A null field shows a placeholder text. Otherwise the item shows SeriesName, not
            /// Name.
            /// </summary>
            internal CubeField Field
            {
                get { return field; }
                set
                {
                    field = value;
                    if (field == null)
                        Text = "No linked field present!";
                    else
                        Text = field.SeriesName;
                }
            }
        

            internal Rectangle IconGroup
            {
                get { return iconGroup; }
            }

            internal int Level
            {
                get { return level; }
                set
                {
                    if (value >= 0)
                    {
                        level = value;
                        CalculateIconRectangle();
                    }
                }
            }
        
            /// <summary>
            /// Measures the text on a throwaway 1x1 bitmap. Height is the text height plus top and
            /// bottom item padding: 15 plus 3 plus 3 gives 21. Width is not changed here.
            /// </summary>
            protected string Text
            {
                get { return text; }
                set
                {
                    text = value;
                    Graphics g = Graphics.FromImage(new Bitmap(1, 1));
                    textWidth  = (int)g.MeasureString(value, GeneralDesign.Instance.DefaultText.Font).Width;
                    textHeight = (int)g.MeasureString(value, GeneralDesign.Instance.DefaultText.Font).Height;
                    Height = textHeight + design.ItemPadding.Top + design.ItemPadding.Bottom;
                    g.Dispose();
                }
            }

        #endregion
        #region Event firing

            protected void fireItemRequestInvalidation()
            {
                if (ItemRequestInvalidation != null)
                    ItemRequestInvalidation(this);
            }

        #endregion
        #region Override

            /// <summary>
            /// Equal only when both items are linked to fields with the same Id. An item without a
            /// field never compares equal, not even to itself.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is ToolPanelItem) || field == null || ((ToolPanelItem)obj).field == null)
                    return false;

                return ((ToolPanelItem)obj).field.Id == field.Id;
            }

            public override string ToString()
            {
                return text;
            }

        #endregion

        internal bool MouseIsOver
        {
            get { return mouseOver; }
            set { mouseOver = value; }
        }

        internal bool IsDraggable
        {
            get { return draggable; }
            set { draggable = value; }
        }

        internal bool IsSelected
        {
            get { return selected; }
            set { selected = value; }
        }

        internal FieldPosition ActiveList
        {
            get { return activeList; }
            set
            {
                // The parent is told only when the value actually changes. NotActive removes the
                // item from the parent's active children, and any other position adds it,
                // including a move between two active positions.
                if (activeList != value)
                {
                    activeList = value;
                    if (parent != null)
                    {
                        if (value == FieldPosition.NotActive)
                            parent.RemoveActiveChild(this);
                        else
                            parent.AddActiveChild(this);
                    }
                }
            }
        }

        internal bool IsActive
        {
            get { return activeList != FieldPosition.NotActive; }
        }

        /// <summary>
        /// For example, with x 0, level 2 and LevelIndent 16, the expand glyph box starts at 37.
        /// The icon sits right of it, offset by the Expand icon's width plus 7.
        /// </summary>
        protected void CalculateIconRectangle()
        {
            iconGroup = new Rectangle(x + 5 + (level * design.LevelIndent), y + 3, icons.Collapse.Width, icons.Collapse.Height);
            icon = new Rectangle(x + 7 + icons.Expand.Width + (level * design.LevelIndent), y + 2, icons.FolderOpen.Width, icons.FolderOpen.Height);
        }

        internal Rectangle Rectangle
        {
            get { return new Rectangle(x, y, width, height); }
            // Writes the backing fields directly. Unlike the X, Y, Width and Height setters, it
            // does not recompute the icon rectangles or check for negative values.
            set { x = value.X; y = value.Y; width = value.Width; height = value.Height; }
        }

        internal Point[] InnerRectangle
        {
            get
            {
                return new Point[] { new Point(x + images.BackgroundLeft.Image.Width, y),
                                     new Point(x + width - images.BackgroundRight.Image.Width, y),
                                     new Point(x + images.BackgroundRight.Image.Width, y+height)};
            }
        }

        internal int TextWidth 
        {
            get { return textWidth; }
        }
        internal int TextHeight
        {
            get { return textHeight; }
        }

        /// <summary>
        /// Each derived item paints itself, using the bounds and icon rectangles computed here.
        /// </summary>
        internal abstract void Draw(Graphics g);
    }
}
