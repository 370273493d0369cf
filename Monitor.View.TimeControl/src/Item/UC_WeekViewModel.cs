/*
 * Builds a Sunday-to-Saturday checklist and marks the days found in a given selection. Each item
 * takes its title from an application resource and its value from 0 (Sunday) to 6 (Saturday). The
 * finished collection is exposed through Items for binding.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Monitor.View.Core;
using System.Windows;

namespace Monitor.View.TimeControl.Item
{
    public class UC_WeekViewModel : ViewModelBase
    {
        private ObservableCollection<ListItem> items;

        /// <summary>
        /// Passes null to the other constructor, so all seven days start unchecked.
        /// </summary>
        public UC_WeekViewModel()
            : this(null)
        {

        }

        public UC_WeekViewModel(ObservableCollection<ListItem> selected)
        {
            // A day is checked only when exactly one selected item has its value. For example,
            // selected values {1, 1, 3} check Wednesday but not Monday. Titles need
            // Application.Current and string resources keyed by the English day names.
            items = new ObservableCollection<ListItem> 
            {
                
                new ListItem {Title=Application.Current.Resources["Sunday"].ToString(), Value=0,IsChecked=selected != null ? selected.Where(s=>s.Value==0).Count()==1 :false},
                new ListItem {Title=Application.Current.Resources["Monday"].ToString(), Value=1,IsChecked= selected != null ?selected.Where(s=>s.Value==1).Count()==1 : false},
                new ListItem {Title=Application.Current.Resources["Tuesday"].ToString(), Value=2,IsChecked= selected != null ?selected.Where(s=>s.Value==2).Count()==1 : false},
                new ListItem {Title=Application.Current.Resources["Wednesday"].ToString(), Value=3,IsChecked= selected != null ?selected.Where(s=>s.Value==3).Count()==1 : false},
                new ListItem {Title=Application.Current.Resources["Thursday"].ToString(), Value=4,IsChecked= selected != null ?selected.Where(s=>s.Value==4).Count()==1 : false},
                new ListItem {Title=Application.Current.Resources["Friday"].ToString(), Value=5,IsChecked= selected != null ?selected.Where(s=>s.Value==5).Count()==1 : false},
                new ListItem {Title=Application.Current.Resources["Saturday"].ToString(), Value=6,IsChecked= selected != null ?selected.Where(s=>s.Value==6).Count()==1 : false }
            };
        }

        public ObservableCollection<ListItem> Items
        {
            get { return items; }
            // Replaces the whole collection and passes the name "Items" to SetProperty.
            set { SetProperty(ref items, value, "Items"); }           
        }
    }
}
