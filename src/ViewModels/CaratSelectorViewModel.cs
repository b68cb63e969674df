/*
 * Backs a carat picker with a list of carat names, a name-to-Carat map filled in the same order,
 * and a bindable selected index. Picking a name writes the matching Carat onto the parent
 * calculator and moves the index. FindIndex goes the other way: it reads the calculator's Carat
 * and finds its enum name in the list. For both directions to work, the listed names must match
 * the Carat member names.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using GoldMind.Enum;
using System.Collections.Generic;

namespace GoldMind.ViewModels
{
    public class CaratSelectorViewModel : DependencyObject
    {
        public ObservableCollection<string> Carats { get; set; }
        private Dictionary<string, Carat> _caratMap;
        private CalculatorViewModel _parent;

        public int CaratIndex
        {
            get
            {
                return (int)GetValue(CaratProperty);
            }
            set
            {
                SetValue(CaratProperty, value);
            }
        }


        public CaratSelectorViewModel(CalculatorViewModel parent)
        {
            Carats = new ObservableCollection<string>();
            _caratMap = new Dictionary<string, Carat>();
            AddUnits();           
            _parent = parent;
            
        }


        private void AddUnits()
        {
            Carats.Add("K9");
            Carats.Add("K10");
            Carats.Add("K12");
            Carats.Add("K14");
            Carats.Add("K18");
            Carats.Add("K22");
            Carats.Add("K24");

            _caratMap.Add("K9", GoldMind.Enum.Carat.K9);
            _caratMap.Add("K10", GoldMind.Enum.Carat.K10);
            _caratMap.Add("K12", GoldMind.Enum.Carat.K12);
            _caratMap.Add("K14", GoldMind.Enum.Carat.K14);
            _caratMap.Add("K18", GoldMind.Enum.Carat.K18);
            _caratMap.Add("K22", GoldMind.Enum.Carat.K22);
            _caratMap.Add("K24", GoldMind.Enum.Carat.K24);

            

        }

        /// <summary>
        /// The default of -1 means nothing is selected until FindIndex or ChangeUnit runs.
        /// </summary>
        public static readonly DependencyProperty CaratProperty =
            DependencyProperty.Register("CaratIndex", typeof(int), typeof(CaratSelectorViewModel), new PropertyMetadata(-1));

        /// <summary>
        /// Throws if p is not a string or is not one of the seven listed names. For example, "K18"
        /// sets the parent's Carat to K18 and CaratIndex to 4.
        /// </summary>
        internal void ChangeUnit(object p)
        {
            string szStr = (string)p;
            Carat unit = _caratMap[szStr];
            _parent.Carat = unit;
            CaratIndex = Carats.IndexOf(szStr);
        }

        internal void FindIndex()
        {
            // If the Carat value has no listed name, IndexOf returns -1, the same as the
            // unselected default.
            CaratIndex = Carats.IndexOf(System.Enum.GetName(typeof(Carat), _parent.Carat));
        }
    }
}
