using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements {
  internal enum ChangedDimension { Height, Width }
  internal delegate void SizeChangedHandler(Category sender, ChangedDimension dimension);

  /// <summary>
  /// A titled group of rows; the header band is 17 or 18 pixels tall and the rows are stacked below
  /// it at equal heights.
  /// </summary>
  internal abstract class Category {
    int x;
    int y;
    int width;
    int height;
    List<ActiveFieldButton> items=new List<ActiveFieldButton>();
    private static readonly SolidBrush headerBrush=new SolidBrush(Color.FromArgb(216,216,216));
    private static readonly SolidBrush textBrush=new SolidBrush(Color.FromArgb(90,90,90));
    private static readonly SolidBrush dropBrush=new SolidBrush(Color.FromArgb(242,200,111));
    private static readonly Pen headerLinePen=new Pen(Color.FromArgb(190,190,190));
    private static readonly Pen whitePen=new Pen(Color.FromArgb(255,255,255));
    private static readonly Pen dropLinePen=new Pen(Color.FromArgb(240,144,59),1f);
    private static readonly Pen dropShadePen=new Pen(Color.FromArgb(242,200,111),1f);
    private static readonly Font textFont=new Font("Arial",8);
    /// <summary>
    /// Name of the category
    /// </summary>
    protected string Name="";
    /// <summary>
    /// Text that appears if category contains no elements
    /// </summary>
    string emptyText="";

    /// <summary>
    /// Happens when the size of the category changes
    /// </summary>
    internal event SizeChangedHandler SizeChanged;
    /// <summary>
    /// Draw event triggered when a change occurs
    /// </summary>
    internal event EventHandler Redraw;

    /// <summary>
    /// X location of the category
    /// </summary>
    internal int X { get { return x; } set { x=value; } }
    /// <summary>
    /// Y location of the category
    /// </summary>
    internal int Y { get { return y; } set { y=value; } }
    /// <summary>
    /// Width of the category control
    /// </summary>
    internal int Width {
      get { return width; }
      set {
        if(value >= 0) {
          // Rows are always kept 2 pixels narrower than the category, even when the width itself
          // does not change; SizeChanged fires only on a real change.
          for(int i = 0; i < items.Count; i++) {
            items[i].Width = value-2;
          }
          if(value != width) {
            width = value;
            fireSizeChanged(ChangedDimension.Width);
          }
        }
      }
    }
    /// <summary>
    /// Height of the category control
    /// </summary>
    internal int Height {
      get { return height; }
      private set {
        if(value >= 0 && value != height) {
          height = value;
          fireSizeChanged(ChangedDimension.Height);
        }

      }
    }    
    /// <summary>
    /// Returns -1 when empty; all rows are assumed to share the first row's height.
    /// </summary>
    public int ItemHeight { get { if(items.Any()) return items[0].Height; return -1; } }
    public int ItemCount { get { return items.Count; } }
    /// <summary>
    /// Location attributes of the category box
    /// </summary>
    internal Rectangle Rectangle { get { return new Rectangle(x, y, width, height); } set { x = value.X; y = value.Y; width = value.Width; height = value.Height; } }

    /// <summary>
    /// The constructor
    /// </summary>
    internal Category() {
      emptyText = "There are no elements present";
      // Sets the empty-state height at once, so an empty category already reserves room for its
      // placeholder text.
      calculateCategoryHeight();
    }

    private void fireSizeChanged(ChangedDimension dimension) {
      if(SizeChanged!=null) {
        SizeChanged(this,dimension);
      }
    }
    /// <summary>
    /// Adds an element to the category
    /// </summary>
    /// <param name="item">The element in question</param>
    internal void Add(ActiveFieldButton item) {
      items.Add(item);
      // Redraws from rows are forwarded as redraws of the category. Insert does not subscribe, so
      // rows added through it do not forward their redraws.
      item.Redraw += new EventHandler(item_Redraw);
      calculateCategoryHeight();
    }
    void item_Redraw(object sender, EventArgs e) {
      if(Redraw!=null) {
        Redraw(this,null);
      }
    }
    /// <summary>
    /// Clears the category
    /// </summary>
    internal void Clear() {
      // Handlers are removed before clearing so dropped rows stop raising redraws on this
      // category.
      foreach(ActiveFieldButton fb in items) {
        fb.Redraw-=new EventHandler(item_Redraw);
      }
      items.Clear();
      calculateCategoryHeight();
    }
    /// <summary>
    /// Determines whether the category contains the specified item
    /// </summary>
    /// <param name="item">The item in question</param>
    internal bool Contains(ActiveFieldButton item) {
      return items.Contains(item);
    }

    /// <summary>
    /// Gets the number of items in the category
    /// </summary>
    internal int Count {
      get { return items.Count; }
    }

    /// <summary>
    /// Determins the index of the specified item in the category
    /// </summary>
    /// <param name="item">The item in question</param>
    internal int IndexOf(ActiveFieldButton item) {
      return items.IndexOf(item);
    }

    /// <summary>
    /// Inserts an item into the category
    /// </summary>
    /// <param name="index">Index of insertion</param>
    /// <param name="item">The item in question</param>
    internal void Insert(int index,ActiveFieldButton item) {
      items.Insert(index,item);
      calculateCategoryHeight();
    }
    /// <summary>
    /// Removes a spefied item from the category
    /// </summary>
    /// <param name="item">The item in question</param>
    /// <returns>True if item was removed, false otherwise</returns>
    internal bool Remove(ActiveFieldButton item) {
      bool removed = items.Remove(item);
      calculateCategoryHeight();
      return removed;
    }
    /// <summary>
    /// Deletes an item at the specified index
    /// </summary>
    /// <param name="index"></param>
    internal void RemoveAt(int index) {
      items.RemoveAt(index);
      calculateCategoryHeight();
    }

    /// <summary>
    /// Refreshes the category by sending the redraw event
    /// </summary>
    internal void RefreshDraw() {
      if(Redraw!=null) {
        Redraw(this,null);
      }
    }

    /// <summary>
    /// Returns the element at the specified index
    /// </summary>
    /// <param name="index">The index in question. The index must be between 0 and the number of items in the category, exclusive</param>
    /// <exception cref="IndexOutOfRangeException">Is thrown if the index was out of range</exception>
    internal ActiveFieldButton this[int index] {
      get {
        if(index<0 || index>=items.Count) {
          throw(new IndexOutOfRangeException("The index specified was out of range."));
        }
        return items[index];
      }
    }
    /// <summary>
    /// Based on a point, the function returns the element that is in neighbourhood of the point
    /// </summary>
    /// <param name="x">X coordinate of the point</param>
    /// <param name="y">Y coordinate of the point</param>
    /// <returns>The item contained in the point specified</returns>
    internal ActiveFieldButton GetItemAt(int x,int y) {
      // The first 17 pixels are treated as the header and never return a row. Rows use a
      // lower-exclusive, upper-inclusive band so a boundary pixel belongs to only one row.
      if(y<=17) {
        return null;
      }
      for(int i=0;i<items.Count;i++) {
        if(y>items[i].Y && y<=items[i].Y+items[i].Height) {
          return items[i];
        }
      }
      return null;
    }

    /// <summary>
    /// Paints the category to the specified graphics with a specified drag index
    /// </summary>
    /// <param name="g">Graphics on which to paint</param>
    /// <param name="dragIndex">The drag index</param>
    internal void Paint(Graphics g,int dragIndex) {
      // The header band is drawn relative to the category's own x and y, while the rows paint at
      // their own stored positions.
      g.FillRectangle(headerBrush,x+1,y+1,width-2,16);
      g.DrawLine(headerLinePen,x+1,y+15+1,x+width-2,y+15+1);
      g.DrawLine(whitePen,x+1,y+16+1,x+width-2,y+16+1);
      g.DrawLine(whitePen,x+1,y+1,x+width-2,y+1);

      g.DrawString(Name,textFont,textBrush,new Point(x+2,y+2));
      paintItems(g,dragIndex);
    }

    /// <summary>
    /// Paints the elements that are contained in this category
    /// </summary>
    /// <param name="g">Graphics on which to paint</param>
    /// <param name="dragIndex">Index specifying the preconditions for a drag operation</param>
    protected virtual void paintItems(Graphics g,int dragIndex) {
      if(items==null || items.Count==0) {
        if(dragIndex==0) {
          g.FillRectangle(dropBrush,x,y+18,width,height-18);
        }
        g.DrawString(emptyText,textFont,textBrush,new Point(x+6,y+2+17));
        return;
      }
      for(int i=0;i<items.Count;i++) {
        items[i].Paint(g);
      }
      // dragIndex marks the drop line under row dragIndex, using a fixed 18 pixel row pitch; for
      // example, index 0 places it at y+18. -1 draws no marker.
      if(dragIndex>-1) {
        g.DrawLine(dropLinePen,x,y+(dragIndex+1)*18,width,y+(dragIndex+1)*18);
        g.DrawLine(dropShadePen,x,y+(dragIndex+1)*18-1,width,y+(dragIndex+1)*18-1);
      }
    }

    internal void SetItemLocation() {
      int _x=1;
      int _y=Y;
      // Measure categories start their rows one pixel higher, matching the 17 pixel header used in
      // calculateCategoryHeight.
      if(this is MeasureFieldCategory) {
        _y=_y+17;
      } else
        _y=_y+18;

      for(int i=0;i<items.Count;i++) {
        items[i].X=_x;
        items[i].Y=_y;
        // Every row is advanced by the first row's height, so rows of differing heights would
        // overlap.
        _y+=items[0].Height;
      }
    }
    /// <summary>
    /// Calculates the height of the category
    /// </summary>
    private void calculateCategoryHeight() {
      int height=0;
      if(this is MeasureFieldCategory) {
        height+=17;
      } else
        height+=18;
      if(items.Count>0) {
        height+=items.Count*items[0].Height;
      } else if(items.Count==0) {
        height+=18;
      }
      Height=height;
    }
  }
}
