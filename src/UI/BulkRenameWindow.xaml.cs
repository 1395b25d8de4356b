/*
 * Dialog for editing a replace definition, with a test area that runs the rule on a sample input.
 * OK compiles the definition; if that fails it shows an error and stays open, otherwise it stores
 * the compiled rule for GetPlan and sets DialogResult to true. The test expander's open state is
 * copied to a static field on OK and on Cancel, so the next window in the same process opens the
 * same way.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Belrilio.UI
{
    /// <summary>
    /// Interaction logic for BulkRenameWindow.xaml
    /// </summary>
    public partial class BulkRenameWindow : INotifyPropertyChanged
    {
        private MatchResult? _regex;
        private ReplaceDefDto _replDef = new ReplaceDefDto();
        private string _testIn = string.Empty;
        private string _testOut = string.Empty;
        /// <summary>
        /// The static field outlives each window, and each new instance starts from it.
        /// </summary>
        private static bool s_isTestExpanded = false;
        private bool _isTestExpanded = s_isTestExpanded;

        internal BulkRenameWindow(ReplaceDefDto? replDef, string? testIn)
        {
            // A null argument keeps the default, an empty definition or an empty test string.
            ReplDef = replDef ?? ReplDef;
            TestIn = testIn ?? TestIn;

            InitializeComponent();

            DataContext = this;
        }

        public ReplaceDefDto ReplDef
        {
            get => _replDef;
            set { _replDef = value; }
        }

        public string TestIn
        {
            get => _testIn;
            set { _testIn = value; }
        }

        public string TestOut
        {
            get => _testOut;
            set => _testOut = value;
        }

        /// <summary>
        /// Null unless OK succeeded, and also null after OK when both FindWhat and ReplaceWith were
        /// empty.
        /// </summary>
        internal MatchResult? GetPlan() => _regex;
        private void SetRegex(MatchResult? regex) => _regex = regex;

        public bool IsTestExpanded { get => _isTestExpanded; set { _isTestExpanded = value; } }

        /// <summary>
        /// Testing needs both a find pattern and sample text.
        /// </summary>
        public bool IsTestEnabled
        {
            get
            {
                if (string.IsNullOrEmpty(ReplDef.FindWhat)) return false;
                if (string.IsNullOrEmpty(TestIn)) return false;
                return true;
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void NotifyPropertyChanged([CallerMemberName] string? name = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            var (compiled, compileResult) = TryCompile(ReplDef);
            // A non-empty message means compilation failed, so the window stays open and no plan
            // is stored.
            if (!string.IsNullOrEmpty(compileResult))
            {
                MessageBox.Show(this, compileResult, ResourceDecoder.GetString(-2070227222), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            SetRegex(compiled);
            s_isTestExpanded = IsTestExpanded;
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            s_isTestExpanded = IsTestExpanded;
            Close();
        }

        private void TestButtonClick(object sender, RoutedEventArgs e)
        {
            // Cleared first, so a failed compile leaves the output empty instead of showing an old
            // result.
            TestOut = string.Empty;
            var (compiled, compileResult) = TryCompile(ReplDef);
            if (!string.IsNullOrEmpty(compileResult))
            {
                MessageBox.Show(this, compileResult, ResourceDecoder.GetString(-2070227222), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (compiled != null)
            {
                TestOut = EditAttsRowModel.Normalize(compiled.Apply(TestIn));
            }

            // The TestOut setter raises no event, so the binding is refreshed here.
            NotifyPropertyChanged(nameof(TestOut));
        }

        private static (MatchResult? compiled, string compileResult) TryCompile(ReplaceDefDto replace)
        {
            // With both fields empty there is nothing to compile, and the result is (null, "") for
            // no plan and no error.
            if (!string.IsNullOrEmpty(replace.FindWhat) || !string.IsNullOrEmpty(replace.ReplaceWith))
            {
                var (compiled, compileResult) = ReplaceDefFactory.CreateReplacer(replace);
                // A null error becomes empty, so callers only check IsNullOrEmpty.
                return (compiled, compileResult ?? string.Empty);
            }

            return (null, string.Empty);
        }

        private void ChangeName(object sender, TextChangedEventArgs e)
        {
            // IsTestEnabled is computed, so the binding must be told to read it again after text
            // edits.
            NotifyPropertyChanged(nameof(IsTestEnabled));
        }
    }
}
