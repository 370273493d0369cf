using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ImagequalityEngine;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;

namespace Embedded.Tests
{
    /// <summary>
    /// The image-quality engine (ImagequalityEdit), opened by the main window's toolbar handler on
    /// the simulated controller's screen: what it read, what its controls wrote to the receiving
    /// cards, what it reads again when opened anew, and its TCP command server.
    /// </summary>
    public static partial class ControllerHost
    {
        private static ImagequalityEdit _quality;

        private static object QualityField(string name)
        {
            return typeof(ImagequalityEdit).GetField(name, Members).GetValue(_quality);
        }

        private static T QualityControl<T>(string name) where T : Control
        {
            return (T)QualityField(name);
        }

        private static string Card(int board, uint address, int length)
        {
            return ReadBack("COM3", 1, 0, 0, (ushort)board, address, length);
        }

        /// <summary>Opens the engine from the toolbar once the main window knows the screens of COM3.</summary>
        private static void OpenQualityWindow()
        {
            Pump(() => ((System.Collections.IDictionary)Field("_allCommPortLedDisplayDic")).Contains("COM3"));
            Call("toolStripButton_ImagequalityEngine_Click", null, EventArgs.Empty);
            _quality = (ImagequalityEdit)Field("Imagequality");
        }

        /// <summary>Opens the engine and waits until it has read the screen's cards.</summary>
        private static void OpenQuality()
        {
            OpenQualityWindow();
            Pump(() => QualityControl<Control>("crystalButton_start").Enabled && !((Form)QualityField("_processForm")).Visible);
        }

        private static void ShowQuality()
        {
            Show("ports", string.Join(",", QualityControl<ComboBox>("comboBox_SerilPort").Items.Cast<object>()));
            Show("screens", string.Join(",", QualityControl<ComboBox>("comboBox_screenList").Items.Cast<object>()));
            Show("panel", QualityControl<Panel>("panel_Ver2").Visible ? "Ver2" : QualityControl<Panel>("panel_Ver1").Visible ? "Ver1" : "none");
            var gamuts = QualityControl<ComboBox>("comboBox_colorManageType2");
            Show("gamuts", string.Join(",", gamuts.Items.Cast<ColorGamutModel>().Select(g => g.name)));
            Show("gamut", gamuts.SelectedItem == null ? "" : ((ColorGamutModel)gamuts.SelectedItem).name);
            Show("temperature", QualityControl<NumericUpDown>("textBox_TargetColorTemp").Value);
            Show("fineGray", QualityField("_isopenSGrayCoefficient2"));
            Show("xbit", QualityField("_isopen22bit2"));
            Show("gammaMode", QualityControl<ComboBox>("comboBox_GammaMode").SelectedIndex);
        }

        /// <summary>The gamut the card's colour-management space names (bytes 48..63) and its target white (88..91).</summary>
        private static void ShowCardGamut()
        {
            byte[] space = Card(0, AddressMapping.ColorManageCoefAddr, 256).Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
            Show("cardGamut", Encoding.UTF8.GetString(space, 48, 16).TrimEnd('\0'));
            Show("cardWhite", string.Format("{0:0.000},{1:0.000}", ColorManageConvert.CovertToDouble(space[89], space[88]), ColorManageConvert.CovertToDouble(space[91], space[90])));
        }

        /// <summary>
        /// Opens the engine, chooses DCI-P3, 5000 K, the 22-bit switch, low-gray optimisation and
        /// fine gray, closes it and opens it again.
        /// </summary>
        private static void Imagequality(string[] args)
        {
            KeepingGamuts(ImagequalityChoices);
        }

        /// <summary>
        /// The screen configuration file args[3] sent to COM3 from the LED button, the gray-depth
        /// byte it left in the first card's parameters, then the engine's choices on that screen.
        /// </summary>
        private static void ImagequalityConfigured(string[] args)
        {
            SysConfigSteps.SendFile(args[3]);
            Show("grayDepth", Card(0, AddressMapping.ScanBdParamAddr + ScanBoardProperty.OffsetCardGrayDepth, 1));
            KeepingGamuts(ImagequalityChoices);
        }

        /// <summary>Runs the steps, then puts back the shipped gamut list (the engine keeps chosen white points and new gamuts there).</summary>
        private static void KeepingGamuts(Action steps)
        {
            string gamutFile = Path.Combine(Application.StartupPath, "colorgamut2.cfg");
            byte[] shippedGamuts = File.ReadAllBytes(gamutFile);
            try
            {
                steps();
            }
            finally
            {
                File.WriteAllBytes(gamutFile, shippedGamuts);
            }
        }

        private static void ImagequalityChoices()
        {
            AnswerMessages();
            OpenQuality();
            ShowQuality();

            var gamuts = QualityControl<ComboBox>("comboBox_colorManageType2");
            gamuts.SelectedItem = gamuts.Items.Cast<ColorGamutModel>().First(g => g.name == "DCI-P3");
            Show("matrix", Card(0, AddressMapping.ColorMatrixSwitchAddr, 1) + " " + Card(1, AddressMapping.ColorMatrixSwitchAddr, 1));
            ShowCardGamut();
            QualityControl<NumericUpDown>("textBox_TargetColorTemp").Value = 5000;
            ShowCardGamut();
            QualityControl<Button>("button_22bit2").PerformClick();
            Show("xbitSwitch", Card(1, AddressMapping.XBitSwitchAddr, 1));
            // gray priority sends the shipped table, then low-gray optimisation
            QualityControl<ComboBox>("comboBox_GammaMode").SelectedIndex = 1;
            Show("gammaType", Card(1, AddressMapping.GammaTypeAddr, 1));
            Show("grayPriorityTable", Card(1, AddressMapping.RedGammaTableAddr, AddressMapping.RedGammaTableOccupancy)
                == BitConverter.ToString(File.ReadAllBytes(Path.Combine(Application.StartupPath, "Gamma2.8_18bitLC_step8_OFSET16"))));
            QualityControl<ComboBox>("comboBox_GammaMode").SelectedIndex = 2;
            Show("gammaType", Card(1, AddressMapping.GammaTypeAddr, 1));
            QualityControl<Button>("button_SGrayCoefficient2").PerformClick();
            Show("fineGraySwitch", Card(1, AddressMapping.GrayCoefficientENAddr, 1));

            _quality.Close();
            OpenQuality();
            ShowQuality();
            _quality.Close();
        }

        /// <summary>Sends one message of the quality tool (4-byte length, then the text) and waits for the answer, if one is expected.</summary>
        private static string Command(Socket client, string text, bool answered = true)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            client.Send(BitConverter.GetBytes(body.Length).Concat(body).ToArray());
            if (!answered)
                return null;
            var buffer = new byte[4096];
            var answer = System.Threading.Tasks.Task.Run(() => client.Receive(buffer));
            Pump(() => answer.IsCompleted);
            return Encoding.UTF8.GetString(buffer, 4, answer.Result - 4);
        }

        /// <summary>
        /// The quality tool's commands over the engine's TCP server (the address it wrote to its
        /// file), then the log saved to args[3] and cleared, and the engine closed.
        /// </summary>
        private static void ImagequalityCommands(string[] args)
        {
            KeepingGamuts(() => ImagequalityCommandSteps(args[3]));
        }

        private static void ImagequalityCommandSteps(string logFile)
        {
            AnswerMessages();
            OpenQuality();
            string address = File.ReadAllText(ConstValue.CONFIG_FOLDER + "\\ImageEqualityAddress.ini");
            Show("address", address.Substring(0, address.IndexOf(':')));
            using (var client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                client.Connect("127.0.0.1", int.Parse(address.Substring(address.IndexOf(':') + 1)));
                Show("getGamut", Command(client, "{\"cmd\":24}"));
                Show("setGamut", Command(client, "{\"cmd\":23,\"data\":{\"name\":\"Tool\",\"rLxy\":{\"lum\":25,\"cx\":0.67,\"cy\":0.31},\"gLxy\":{\"lum\":70,\"cx\":0.21,\"cy\":0.7},"
                    + "\"bLxy\":{\"lum\":5,\"cx\":0.15,\"cy\":0.06},\"wLxy\":{\"lum\":100,\"cx\":0.3127,\"cy\":0.329}}}"));
                ShowCardGamut();
                Show("getGamut", Command(client, "{\"cmd\":24}"));
                // ready for measuring the colours: full brightness, until the tool is done
                Show("ready", Command(client, "{\"cmd\":3}"));
                Show("brightness", Card(1, AddressMapping.GlobalBrightnessAddr, 1) + " " + Card(1, AddressMapping.GammaAddr, 1));
                Show("done", Command(client, "{\"cmd\":4}"));
                Show("brightness", Card(1, AddressMapping.GlobalBrightnessAddr, 1) + " " + Card(1, AddressMapping.GammaAddr, 1));
                Show("picture", Command(client, "{\"cmd\":8,\"data\":{\"r\":10,\"g\":20,\"b\":30}}"));
                Show("pictureColour", Card(1, AddressMapping.SelfTestRGBAddr, 3));
                Command(client, "not json", false);
                Show("unknown", Command(client, "{\"cmd\":200}"));
                // longer than one receive of the server
                Show("coefUpload", Command(client, "{\"cmd\":29,\"data\":\"" + new string('x', 1100) + "\"}"));
                Show("fineGray", Command(client, "{\"cmd\":12,\"data\":\"1\"}"));
                Show("fineGraySwitch", Card(0, AddressMapping.GrayCoefficientENAddr, 1));
            }

            var log = QualityControl<ListBox>("listBox_communication");
            Show("log", log.Items.Count);
            SysConfigSteps.PickFile(logFile);
            QualityControl<Button>("crystalButton_saveLog").PerformClick();
            QualityControl<Button>("crystalButton_clearLog").PerformClick();
            Show("log", log.Items.Count);

            // what closing the engine prints
            var server = (TcpServer)QualityField("server");
            var listening = (System.Threading.Thread)typeof(TcpServer).GetField("listenThread", Members).GetValue(server);
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            _quality.Close();
            Pump(() => !listening.IsAlive);
            Console.SetOut(console);
            Show("listening", listening.IsAlive);
            Show("printed", printed.ToString().Trim());
        }

        private static void ShowOlderQuality()
        {
            Show("panel", QualityControl<Panel>("panel_Ver1").Visible ? "Ver1" : "Ver2");
            var gamuts = QualityControl<ComboBox>("comboBox_colorManageType");
            Show("gamuts", string.Join(",", gamuts.Items.Cast<ColorGamutModel>().Select(g => g.name)));
            Show("gamut", gamuts.SelectedItem == null ? "" : ((ColorGamutModel)gamuts.SelectedItem).name);
            Show("fineGray", QualityField("_isopenSGrayCoefficient"));
            Show("xbit", QualityField("_isopen22bit"));
        }

        /// <summary>Cards of the older engine: chooses BT.709, the 22-bit switch and fine gray, then opens the engine again.</summary>
        private static void ImagequalityOlder(string[] args)
        {
            AnswerMessages();
            OpenQuality();
            ShowOlderQuality();
            var gamuts = QualityControl<ComboBox>("comboBox_colorManageType");
            gamuts.SelectedItem = gamuts.Items.Cast<ColorGamutModel>().First(g => g.name == "BT.709");
            Show("matrix", Card(1, AddressMapping.ColorMatrixSwitchAddr, 1));
            Show("gamutTag", Card(1, AddressMapping.ColorGamutTagAddr, 1));
            QualityControl<Button>("button_22bit").PerformClick();
            Show("xbitSwitch", Card(1, AddressMapping.XBitSwitchAddr, 1));
            QualityControl<Button>("button_SGrayCoefficient").PerformClick();
            Show("fineGraySwitch", Card(1, AddressMapping.GrayCoefficientENAddr, 1));
            _quality.Close();
            OpenQuality();
            ShowOlderQuality();
            _quality.Close();
        }

        /// <summary>Opens the engine on cards it cannot work with: what it says, whether it can start.</summary>
        private static void ImagequalityRefused(string[] args)
        {
            AnswerMessages();
            OpenQualityWindow();
            Pump(() => _messages > 0 && !((Form)QualityField("_processForm")).Visible);
            Show("canStart", QualityControl<Control>("crystalButton_start").Enabled);
            _quality.Close();
        }
    }
}
