/*
 * Grid dialog that lists names as EditAttsRowModel rows. Users edit the names directly or through
 * BulkRenameWindow. OK turns the rows into Result, while Cancel leaves Result null.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Belrilio.Interop;

namespace Belrilio.UI
{
    /// <summary>
    /// Interaction logic for EditAttsWindow.xaml
    /// </summary>
    public partial class EditAttsWindow
    {
        private readonly ICollectionView _collectionView;
        private AttEditResEntry[]? _result;

        public EditAttsWindow(string[] names )
        {
            // The index from Select records each row's position in the input array.
            _collectionView = CollectionViewSource.GetDefaultView(new ObservableCollection<EditAttsRowModel>(names.Select((name, ind)=>new EditAttsRowModel(name, ind))));
            InitializeComponent();
            DataContext = this;
        }

        public ICollectionView AttsCollection => _collectionView;
        public AttEditResEntry[]? Result => _result;

        private void SetResult(AttEditResEntry[] result)
        {
            _result = result;
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Rows are read in the view's current order, and CInd still maps each entry to its
            // input position.
            SetResult(AttsCollection.OfType<EditAttsRowModel>().Select(row => new AttEditResEntry()
            {
                CNameNew = row.FullNameNew,
                CInd = row.OrigInd
            }).ToArray());
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void FocusOrFirstRow(object sender, RoutedEventArgs e)
        {
            attsGrid.Focus();
            if (attsGrid.Items.Count == 0) return;
            attsGrid.SelectedIndex = 0;

            // Sets the keyboard cell to the first column of the first row.
            attsGrid.CurrentCell = new DataGridCellInfo(attsGrid.Items[0], attsGrid.Columns[0]);
        }

        private void RenameButtonClick(object sender, RoutedEventArgs e)
        {
            // The saved definition seeds the bulk dialog, and the first row's name becomes test
            // input, or null with no rows.
            var bulkWindow = new BulkRenameWindow(ReplaceDefStorage.LoadReplaceDef(), AttsCollection.OfType<EditAttsRowModel>().FirstOrDefault()?.Name)
            {
                Owner = this
            };

            // Cancelling leaves the rows and the saved definition untouched.
            if (bulkWindow.ShowDialog() != true) return;

            // The plan is null when both find and replace were empty, but the definition is still
            // saved.
            if (bulkWindow.GetPlan() != null)
            {
                ApplyCompiledRegexToView(bulkWindow.GetPlan()!);
            }
            ReplaceDefStorage.SaveReplaceDef(bulkWindow.ReplDef);
        }

        private void ApplyCompiledRegexToView(MatchResult regex)
        {
            foreach (var row in AttsCollection.OfType<EditAttsRowModel>())
            {
                // Each assignment raises PropertyChanged, so the grid refreshes the row.
                row.Name = regex.Apply(row.Name);
            }
        }
    }
}
