/*
 * Provides a test form that reads, writes, adds, updates and queries soft-space file entries on
 * one device port through a single NewSoftSpaceBasicAccessor. The constructor picks the port and
 * builds the accessor, and every button handler then calls through that accessor. Reading and
 * writing start an operation whose result arrives later in a callback that shows a message box.
 * Adding and updating return a bool at once. The ServerProxy and SelectedPortName setters change
 * only their fields and don't rebuild the accessor, so the proxy and port it was built with stay
 * in use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;

namespace Nova.GigabitController
{
    public partial class SoftSpaceTest : Form
    {
        private ILCTServerBaseProxy _serverProxy = null;
        private string _selectedPortName = null;
        /// <summary>
        /// Built once in the constructor from the first port; no other member assigns it.
        /// </summary>
        private NewSoftSpaceBasicAccessor _newSoftSpaceAccessor = null;
        /// <summary>
        /// Binds to the first port in EquipmentTable; the table must hold at least one entry, or
        /// indexing [0] throws IndexOutOfRangeException.
        /// </summary>
        public SoftSpaceTest(ILCTServerBaseProxy proxy)
        {
            InitializeComponent();
            _serverProxy = proxy;

            // The keys are copied into an array so the first one can be indexed, and the key
            // collection's own order decides which port counts as first.
            string[] tmpPortNames = new string[_serverProxy.EquipmentTable.Count];
            _serverProxy.EquipmentTable.Keys.CopyTo(tmpPortNames, 0);
            _selectedPortName = tmpPortNames[0];


            // The port name is paired with 0 here.
            DeviceBaseInfo deviceInfo = new DeviceBaseInfo(_selectedPortName, 0);
            _newSoftSpaceAccessor = new NewSoftSpaceBasicAccessor(proxy, deviceInfo);
        }

        public ILCTServerBaseProxy ServerProxy
        {
            set { _serverProxy = value; }
        }

        public string SelectedPortName
        {
            set { _selectedPortName = value; }
        }

        private void btn_ReadSoftSpace_Click(object sender, EventArgs e)
        {
            // The outcome is reported through ReadCallBack, not a return value.
            _newSoftSpaceAccessor.BeginReadSoftSpaceData(new LoadCommonInfoCompeleteCallBack(ReadCallBack));
        }

        private void btn_WriteSoftSpace_Click(object sender, EventArgs e)
        {
            // The write result goes to WriteCallBack, which shows success or failure.
            _newSoftSpaceAccessor.BeginWriteSoftSpaceData(new SaveCommonInfoCompeleteCallBack(WriteCallBack));
        }


        private void ReadCallBack(object sender, CommonInfoCompeleteArgs args)
        {
            // Any result other than Successful is reported as a failure.
            if (CommonInfoCompeleteResult.Successful == args.Result)
            {
                MessageBox.Show("读取成功");
            }
            else
            {
                MessageBox.Show("读取失败");
            }
        }

        private void WriteCallBack(object sender, CommonInfoCompeleteArgs args)
        {
            if (CommonInfoCompeleteResult.Successful == args.Result)
            {
                MessageBox.Show("写入成功");
            }
            else
            {
                MessageBox.Show("写入失败");
            }
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            // This test entry carries only a type and a version and never sets Data.
            FileObject testFile = new FileObject();
            testFile.FileType = "文件1";
            testFile.Version = "1001";
            // The add result comes back directly as a bool, unlike the callback-based read and
            // write.
            if (_newSoftSpaceAccessor.AddNewFileInfo(testFile))
            {
                MessageBox.Show("添加成功");
            }
            else
            {
                MessageBox.Show("添加失败");
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            FileObject testFile = new FileObject();
            testFile.FileType = "文件2";
            testFile.Version = "1001";
            // Test payload of 2048 bytes of (byte)(i * 2), which wraps at 256, so 0, 2, ..., 254
            // repeats every 128 bytes (i = 128 gives 0).
            byte[] data = new byte[2048];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)(i * 2);
            }
            testFile.Data = data;
            // The type and version match the file btn_add adds; the replacement carries a
            // different FileType.
            if (_newSoftSpaceAccessor.UpdateFileInfo("文件1", "1001", testFile))
            {
                MessageBox.Show("更新成功");
            }
            else
            {
                MessageBox.Show("更新失败");
            }
        }

        private void btn_get_Click(object sender, EventArgs e)
        {
            // The count and both bool results are computed here but never used to drive any
            // output.
            int fileCount = _newSoftSpaceAccessor.GetFileCount();
            FileObject readFile;
            // Both lookups write readFile, so only the second call's file is kept.
            bool result = _newSoftSpaceAccessor.GetFileInfo(0, out readFile);
            bool result1 = _newSoftSpaceAccessor.GetSpecFileInfo("文件1", "1001", out readFile);
        }
    }
}
