/*
 * Backs a unit picker with a list of unit names, a name-to-Unit map filled in the same order, and
 * a bindable selected index. The parent is any IUnitSelectSupport, the main view model or the
 * calculator. Picking a name passes the matching Unit to the parent and moves the index. FindIndex
 * instead reads the parent's unit and finds its enum name in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Collections.Generic;
using GoldMind.Model;

namespace GoldMind.ViewModels
{
    public class UnitSelectorViewModel:DependencyObject
    {
        public ObservableCollection<string> Units { get; set; }
        private Dictionary<string, Unit> _unitMap;
        private AppSettings _settings;
        private IUnitSelectSupport _parent;

        public int UnitIndex
        {
            get
            {
                return (int)GetValue(UnitProperty);
            }
            set
            {
                SetValue(UnitProperty, value);
            }
        }


        public UnitSelectorViewModel(IUnitSelectSupport parent)
        {
            Units = new ObservableCollection<string>();
            _unitMap = new Dictionary<string,Unit>();
            AddUnits();
            _parent = parent;
            
        }


        private void AddUnits()
        {
            Units.Add("Gram");
            Units.Add("Kilogram");
            Units.Add("Ounce");
            Units.Add("OunceTroy");

            _unitMap.Add("Gram", Unit.Gram);
            _unitMap.Add("Kilogram", Unit.Kilogram);
            _unitMap.Add("Ounce", Unit.Ounce);
            _unitMap.Add("OunceTroy", Unit.OunceTroy);

        }

        /// <summary>
        /// The default of -1 means nothing is selected until FindIndex or ChangeUnit runs.
        /// </summary>
        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("UnitIndex", typeof(int), typeof(UnitSelectorViewModel), new PropertyMetadata(-1));

        /// <summary>
        /// Throws if p is not one of the four names. For example, "Ounce" calls
        /// changeUnit(Unit.Ounce) on the parent and sets UnitIndex to 2.
        /// </summary>
        internal void ChangeUnit(object p)
        {
            string szStr = (string)p;
            Unit unit = _unitMap[szStr];
            _parent.changeUnit(unit);
            UnitIndex = Units.IndexOf(szStr);
        }

        internal void FindIndex()
        {
            // Depends on the display names equalling the Unit member names; a value with no listed
            // name gives -1.
            UnitIndex = Units.IndexOf(System.Enum.GetName(typeof(Unit), _parent.currentUnit()));
        }
    }
}
