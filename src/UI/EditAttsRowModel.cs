/*
 * Holds one grid row: the original name split at its last dot into an editable Name and a fixed
 * Ext, with the original index kept so results can map back. FullNameNew joins them again. The
 * Name setter passes the value through Normalize, which returns it unchanged, and raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belrilio.UI
{
    public class EditAttsRowModel : INotifyPropertyChanged
    {
        private string _name;
        private readonly string _ext;
        private readonly string _src;
        private readonly int _ind;

        internal EditAttsRowModel(string src, int ind)
        {
            _src = src;
            (Name, _ext) = GetNameAndExt(src);
            _ind = ind;
        }

        public string Name { get => _name; set { _name = Normalize(value); NotifyPropertyChanged(nameof(Name)); } }
        public string Ext => _ext;
        public string FullNameOrig => _src;
        public string FullNameNew => Name + Ext;
        public int OrigInd => _ind;

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void NotifyPropertyChanged([CallerMemberName] string? name = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        internal static string Normalize(string input) => input;

        private static (string Name, string Ext) GetNameAndExt(string input)
        {
            // "report.v2.txt" gives ("report.v2", ".txt"), "README" gives ("README", ""), and
            // ".env" gives an empty name with ext ".env".
            var dotInd = input.LastIndexOf('.');
            if (dotInd < 0) return (input, string.Empty);
            return (input.Substring(0, dotInd), input.Substring(dotInd));
        }
    }
}
