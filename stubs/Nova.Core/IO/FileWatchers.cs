// Stand-ins for the maker's configuration-file watchers: a watcher on one file, the combined-display
// watcher on the two files that describe combined displays, the serial-port match that follows the
// sending cards when their COM port changes, and the module cabinet library file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Nova.IO;
using Nova.LCT.Message.Client;

namespace Nova.IO
{
    /// <summary>Raises FileIsChangedEvent when the file is created, changed, renamed or deleted.</summary>
    public class FileChangedWatcher
    {
        private readonly string _file;
        private FileSystemWatcher _watcher;

        public event FileSystemEventHandler FileIsChangedEvent;

        public FileChangedWatcher(string file)
        {
            _file = Path.GetFullPath(file);
        }

        public void StartWatcher()
        {
            string dir = Path.GetDirectoryName(_file);
            Directory.CreateDirectory(dir);
            _watcher = new FileSystemWatcher(dir, Path.GetFileName(_file));
            _watcher.Changed += OnChanged;
            _watcher.Created += OnChanged;
            _watcher.Deleted += OnChanged;
            _watcher.Renamed += (s, e) => OnChanged(s, e);
            _watcher.EnableRaisingEvents = true;
        }

        public void StopWatcher()
        {
            if (_watcher != null)
            {
                _watcher.EnableRaisingEvents = false;
                _watcher.Dispose();
                _watcher = null;
            }
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            FileIsChangedEvent?.Invoke(this, e);
        }
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>Reports a change of the combined-display file or of the sender serial-number match file.</summary>
    public partial class CombineDisplayFileWatcher
    {
        private readonly FileChangedWatcher[] _watchers;

        public event EventHandler CombineDisplayFileIsChangedEvent;

        public CombineDisplayFileWatcher(ILCTServerBaseProxy proxy, string supperDisplayFile, string senderSNMatchFile)
        {
            _watchers = new[] { new FileChangedWatcher(supperDisplayFile), new FileChangedWatcher(senderSNMatchFile) };
            foreach (FileChangedWatcher watcher in _watchers)
            {
                watcher.FileIsChangedEvent += (s, e) => CombineDisplayFileIsChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void StartWatcher()
        {
            foreach (FileChangedWatcher watcher in _watchers)
            {
                watcher.StartWatcher();
            }
        }

        public void StopWatcher()
        {
            foreach (FileChangedWatcher watcher in _watchers)
            {
                watcher.StopWatcher();
            }
        }
    }

    /// <summary>
    /// Keeps the serial number of the first sending card of each COM port in the SN list file. When a
    /// known card shows up on another port, the old and new port are written to the match file and
    /// CommPortMatchInfoIsChangedEvent is raised.
    /// </summary>
    public partial class SerialPortMatch
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _matchFile;
        private readonly string _snListFile;

        public event EventHandler CommPortMatchInfoIsChangedEvent;

        public SerialPortMatch(ILCTServerBaseProxy proxy, string matchFile, string snListFile)
        {
            _proxy = proxy;
            _matchFile = matchFile;
            _snListFile = snListFile;
        }

        public void Initalize()
        {
            _proxy.EquipmentChangeEvent += OnEquipmentChange;
            OnEquipmentChange(_proxy, EventArgs.Empty);
        }

        public void Terminate()
        {
            _proxy.EquipmentChangeEvent -= OnEquipmentChange;
        }

        private void OnEquipmentChange(object sender, EventArgs e)
        {
            Dictionary<string, string> current;
            lock (_proxy.EquimentObject)
            {
                current = _proxy.EquipmentTable.Where(p => !string.IsNullOrEmpty(p.Value.FirstSenderSN))
                    .ToDictionary(p => p.Key, p => p.Value.FirstSenderSN);
            }
            Dictionary<string, string> saved = File.Exists(_snListFile)
                ? XDocument.Load(_snListFile).Root.Elements("Port").ToDictionary(p => (string)p.Attribute("Name"), p => (string)p.Attribute("SN"))
                : new Dictionary<string, string>();
            var moved = saved.Where(p => current.ContainsValue(p.Value) && !(current.ContainsKey(p.Key) && current[p.Key] == p.Value))
                .Select(p => new XElement("Match", new XAttribute("Old", p.Key), new XAttribute("New", current.First(c => c.Value == p.Value).Key)))
                .ToList();
            foreach (KeyValuePair<string, string> port in current)
            {
                saved[port.Key] = port.Value;
            }
            foreach (string oldPort in moved.Select(m => (string)m.Attribute("Old")).Where(p => !current.ContainsKey(p)))
            {
                saved.Remove(oldPort);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_snListFile)));
            new XElement("SenderSNList", saved.Select(p => new XElement("Port", new XAttribute("Name", p.Key), new XAttribute("SN", p.Value)))).Save(_snListFile);
            if (moved.Count > 0)
            {
                new XElement("SerialPortMatch", moved).Save(_matchFile);
                CommPortMatchInfoIsChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

namespace Nova.LCT.GigabitSystem.DataBase
{
    /// <summary>The module cabinet library file, opened or created with the given mode.</summary>
    public partial class ModuleCabinetDataBase
    {
        private FileStream _stream;

        public bool IsOpenDataBase
        {
            get { return _stream != null; }
        }

        public ModuleCabinetDataBase(string fileName, FileMode mode)
        {
            try
            {
                _stream = new FileStream(fileName, mode, FileAccess.ReadWrite, FileShare.Read);
            }
            catch (Exception)
            {
                _stream = null;
            }
        }

        public void Close()
        {
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }
    }
}
