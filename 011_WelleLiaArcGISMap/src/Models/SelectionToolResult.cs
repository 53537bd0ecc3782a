/*
 * Turns a geometry drawn with a map tool into display-ready measurements in metric or imperial
 * units. Measurement-only tools get geodesic length, selection-only tools get geodesic area, and
 * circles get radius plus area. The geometry is normalized across the central meridian when
 * assigned, and each Calculate call rebuilds the item list from it. Every change to that list
 * raises a notification for GroupedItems, which merges items that share a caption into one line.
 * With two decimal digits in an English culture, an imperial area of 2 sq mi reads "2.00 sq mi
 * (1,280.00 acres)".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Esri.ArcGISRuntime.Geometry;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.CubeBrowser.Annotations;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.ArcGISMap.Models
{
    public class SelectionToolResult : INotifyPropertyChanged
    {
        private Geometry? _selectedGeometry;

        public Geometry? SelectedGeometry
        {
            get => _selectedGeometry;
            set
            {
                //make sure shapes located on the map edges are fully visible.
                _selectedGeometry = GeometryEngine.NormalizeCentralMeridian(value);
            }
        }

        public EGeometryType Tool { get; }
        /// <summary>
        /// Raw measurements in insertion order; views read them only through GroupedItems.
        /// </summary>
        private readonly ObservableCollection<SelectionToolResultItem> _items = new ObservableCollection<SelectionToolResultItem>();

        private readonly MapConfiguration _configuration;

        public IEnumerable<SelectionToolResultItem> GroupedItems
        {
            get
            {
                // Built anew on each read. Items are grouped by caption in order of first
                // appearance; the first item's text stays plain and later ones are wrapped in
                // parentheses. The merged items set only Caption and ValueWithUnit, so their Value
                // stays 0.
                return _items.GroupBy(item => item.Caption).Select(g => new SelectionToolResultItem(_configuration)
                {
                    Caption = g.Key,
                    ValueWithUnit = string.Join(" ",
                        g.Select((item, index) => index == 0 ? item.ValueWithUnit : $"({item.ValueWithUnit})"))
                });
            }
        }

        public SelectionToolResult(Geometry geometry, EGeometryType geometryType, MapConfiguration configuration)
        {
            // Assigned through the property so the constructor's geometry is normalized as well.
            SelectedGeometry = geometry;
            Tool = geometryType;
            _configuration = configuration;
            // Every Add or Clear raises a GroupedItems change, so one Calculate call raises it
            // once for the Clear and once per added item.
            _items.CollectionChanged += (sender, args) => { OnPropertyChanged(nameof(GroupedItems)); };
        }


        /// <summary>
        /// Clears earlier results before measuring. A tool that is not a circle and matches neither
        /// helper check, or a system other than Metric or Imperial, leaves the list empty.
        /// </summary>
        public void Calculate(EMeasurementSystem system)
        {
            if (SelectedGeometry == null)
                throw new ArgumentNullException(nameof(SelectedGeometry) +
                                                " must be set prior to calculation Result.");

            _items.Clear();

            // Circle is tested before the two helper checks, so this branch decides its results
            // whatever those helpers return for it.
            if (Tool == EGeometryType.Circle)
                switch (system)
                {
                    case EMeasurementSystem.Metric:
                        // Area in square kilometres yields the radius in kilometres: an area of
                        // 3.14159 km² gives sqrt(3.14159 / π) = 1 km.
                        _items.Add(CreateRadiusItem("Radius", AreaUnits.SquareKilometers, "km"));
                        _items.Add(CreateAreaItem(Enumerations.GetEnumDescription(Tool), AreaUnits.SquareKilometers, "km²"));
                        break;

                    case EMeasurementSystem.Imperial:
                        _items.Add(CreateRadiusItem("Radius", AreaUnits.SquareMiles, "mi"));
                        _items.Add(CreateAreaItem(Enumerations.GetEnumDescription(Tool), AreaUnits.SquareMiles, "sq mi"));
                        // Acres share the caption of the square-mile item, so GroupedItems shows
                        // them in parentheses on the same line.
                        _items.Add(CreateAreaItem(Enumerations.GetEnumDescription(Tool), AreaUnits.Acres, "acres"));
                        break;
                }
            else if (Enumerations.DoesMeasurementOnly(Tool))
                switch (system)
                {
                    case EMeasurementSystem.Metric:
                        _items.Add(CreateDistanceItem(Enumerations.GetEnumDescription(Tool), LinearUnits.Kilometers, "km"));
                        break;

                    case EMeasurementSystem.Imperial:
                        _items.Add(CreateDistanceItem(Enumerations.GetEnumDescription(Tool), LinearUnits.Miles, "mi"));
                        break;
                }
            else if (Enumerations.DoesSelectionOnly(Tool))
                switch (system)
                {
                    case EMeasurementSystem.Metric:
                        _items.Add(CreateAreaItem(Enumerations.GetEnumDescription(Tool), AreaUnits.SquareKilometers, "km²"));
                        break;

                    case EMeasurementSystem.Imperial:
                        _items.Add(CreateAreaItem(Enumerations.GetEnumDescription(Tool), AreaUnits.SquareMiles, "sq mi"));
                        _items.Add(CreateAreaItem(Enumerations.GetEnumDescription(Tool), AreaUnits.Acres, "acres"));
                        break;
                }
        }

        private SelectionToolResultItem CreateDistanceItem(string caption, LinearUnit linearUnit, string unit)
        {
            // Takes the geodesic length of the geometry as given, without the Simplify step the
            // area helpers apply.
            return new SelectionToolResultItem(_configuration)
                { Caption = caption, Value = GeometryEngine.LengthGeodetic(SelectedGeometry, linearUnit, GeodeticCurveType.Geodesic), Unit = unit };
        }

        /// <summary>
        /// Radius of a circle with the measured area, r = sqrt(A / π), in the linear unit matching
        /// areaUnit. The area is used unrounded, so small or fractional areas keep their radius.
        /// </summary>
        private SelectionToolResultItem CreateRadiusItem(string caption, AreaUnit areaUnit, string unit)
        {
            // Simplify makes the polygon topologically consistent before the geodesic area is
            // taken.
            var area =
                GeometryEngine.AreaGeodetic(GeometryEngine.Simplify(SelectedGeometry), areaUnit,
                    GeodeticCurveType.Geodesic);

            return new SelectionToolResultItem(_configuration)
                { Caption = caption, Value = Math.Sqrt(area / Math.PI), Unit = unit};
        }

        private SelectionToolResultItem CreateAreaItem(string caption, AreaUnit areaUnit, string unit)
        {
            return new SelectionToolResultItem(_configuration)
            {
                Caption = caption,
                Value = GeometryEngine.AreaGeodetic(GeometryEngine.Simplify(SelectedGeometry), areaUnit, GeodeticCurveType.Geodesic),
                Unit = unit
            };
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
