/*
 * Shows the predefined-note list for one worksheet type and picks the settings key from that type.
 * The type reaches the activity through ParameterPool under a freshly generated GUID key, and only
 * that key is placed in the intent. InitParameters reads the type back and fixes the key that the
 * base class uses to load and save the list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Gartatec.Fep;
using Gartatec.Fep.FepModel;
using System;

namespace Gartatec.ValvoLio.App
{
    [Activity(Label = "@string/instruction_list_activity_title", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class InstructionListActivity : PredefineTextsActivity
    {
        private const string WORK_SHEET_TYPE_KEY = "work_sheet_type_key";

        private string _predefineTextKey;

        /// <summary>
        /// Start the activity with this intent; without the WORK_SHEET_TYPE_KEY extra,
        /// InitParameters finds no pool entry to read.
        /// </summary>
        public static Intent CreateIntent(Context context, FepWorkSheetType workSheetType, string text)
        {
            Intent intent = new Intent(context, typeof(InstructionListActivity));
            intent.PutExtra(DATA_KEY, text);

            var pKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(pKey, workSheetType);
            intent.PutExtra(WORK_SHEET_TYPE_KEY, pKey);
            return intent;
        }

        /// <summary>
        /// Null until InitParameters has run.
        /// </summary>
        protected override string PredefineTextKey => _predefineTextKey;

        public static void AddPredefineText(FepWorkSheetType type, string text)
        {
            AddPredefineText(GetPredefineKey(type), text);
        }

        protected override void InitParameters()
        {
            base.InitParameters();

            var pKey = this.Intent.GetStringExtra(WORK_SHEET_TYPE_KEY);
            // The pool must still hold the entry for pKey, because unboxing a missing (null) entry
            // to the enum throws.
            var workSheetType = (FepWorkSheetType)ParameterPool.Instance.GetParameter(pKey);
            _predefineTextKey = GetPredefineKey(workSheetType);
        }

        /// <summary>
        /// Maps each of the five worksheet types to its own note key, for example Quotation to
        /// "WS_Quotation_Note"; any other value falls back to "Instruction".
        /// </summary>
        private static string GetPredefineKey(FepWorkSheetType workSheetType)
        {
            string key;
            switch (workSheetType)
            {
                case FepWorkSheetType.Proposal:
                    key = "WS_Proposal_Note";
                    break;
                case FepWorkSheetType.Quotation:
                    key = "WS_Quotation_Note";
                    break;
                case FepWorkSheetType.WorkOrder:
                    key = "WS_WorkOrder_Note";
                    break;
                case FepWorkSheetType.PurchaseOrder:
                    key = "WS_PurchaseOrder_Note";
                    break;
                case FepWorkSheetType.Invoice:
                    key = "WS_Invoice_Note";
                    break;
                default:
                    key = "Instruction";
                    break;
            }

            return key;
        }
    }
}
