/*
 * Metadata category holding a name, a nesting level and child nodes, with an Expanded flag that
 * starts true and notifies bound views when it changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Telririo.Tools.sX.Comparer.ReportModel.Metadata
{
    public class Category : ICategory, INotifyPropertyChanged
    {
        private bool _expanded = true;
        public event PropertyChangedEventHandler PropertyChanged;

        public byte Level { get; }
        public string Name { get; }
        public bool Expanded
        {
            get => _expanded;
            set => SetField(ref _expanded, value);
        }

        public IReadOnlyCollection<INode> Items { get; }

        public Category(string name, byte level, IReadOnlyCollection<INode> items)
        {
            Name = name;
            Level = level;
            Items = items;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Assigns the value and raises PropertyChanged only when it differs under the default
        /// equality comparer, returning whether it changed; the caller's member name becomes the
        /// property name, so Expanded reports itself.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
