// Stand-in for the maker's module-cabinet library manager (Nova.LCT.GigabitSystem.UI.Form_ModuleCabinet): shows whether it was given a library.
using System.Collections.Generic;
using Nova.Forms.Dialogs;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_ModuleCabinet : StandInForm
    {
        public Nova.LCT.GigabitSystem.DataBase.ModuleCabinetDataBase ModuleCabinetDataBse { get; set; }

        public Form_ModuleCabinet()
            : base("Module cabinet library")
        {
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "Library: " + GivenOrNone(ModuleCabinetDataBse);
        }
    }
}
