/*
 * Base class for the Android screen models that holds the Context and offers toasts, OK-only alert
 * dialogs, broadcasts and a shared error path. HandleUIExceptionAsync is the central handler. It
 * first logs the exception to file and database through LogException, then unwraps an
 * AggregateException. It maps an InventoryException or DordaViaException to a string resource id
 * through the static GetErrorMessageResource tables, optionally adds the raw message, and shows
 * the text in an awaited InventoryDialog. Subclasses create their services in their constructors
 * and typically call this handler from catch blocks around service calls.
 */
using System;
using Android.Content;
using Android.Support.V7.App;
using Android.Widget;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.Services.Inventory.Logger;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Logger;
using Presentation.Dialogs;
using Presentation.Utils;
using Presentation.Utils.Utils;

namespace Presentation.Models
{
    public class BaseModel
    {
        /// <summary>
        /// Set once in the constructor and read by all instance helpers below: toasts, dialogs,
        /// resource lookup, broadcasts and the debug-settings check in HandleUIExceptionAsync.
        /// </summary>
        protected readonly Context Context;
        public BaseModel(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// Delegates to BroadcastUtils with the stored Context; the action string is passed through
        /// unchanged.
        /// </summary>
        protected void SendBroadcast(String action)
        {
            BroadcastUtils.SendBroadcast(Context, action);
        }

        protected void ShowIndicator(bool show)
        {
        }

        /// <summary>
        /// messageId is an Android string resource id and Android resolves it to text; the toast
        /// uses the short duration.
        /// </summary>
        public void ShowToast(int messageId)
        {
            Toast.MakeText(Context, messageId, ToastLength.Short).Show();
        }

        public void ShowToast(String message)
        {
            Toast.MakeText(Context, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Show returns as soon as the dialog is displayed, so this method does not wait for the
        /// user. onPositiveClicked runs later, and only if OK is pressed; a null callback leaves OK
        /// as a plain dismiss.
        /// </summary>
        public void ShowDialog(int messageId, Action onPositiveClicked = null)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            builder.SetMessage(messageId);
            builder.SetPositiveButton(Resource.String.OK, (sender, args) =>
            {
                if (onPositiveClicked != null)
                    onPositiveClicked();
            });
            builder.Show();
        }

        /// <summary>
        /// Same as the resource-id overload, but the caller supplies literal text that is shown as
        /// given.
        /// </summary>
        public void ShowDialog(String message, Action onPositiveClicked = null)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            builder.SetMessage(message);
            builder.SetPositiveButton(Resource.String.OK, (sender, args) =>
            {
                if (onPositiveClicked != null)
                    onPositiveClicked();
            });
            builder.Show();
        }

        /// <summary>
        /// Unlike ShowDialog, this awaits InventoryDialog.Show, so the returned task completes only
        /// once the dialog yields a result. The callback runs only for a Positive result; any other
        /// result completes the task without calling it.
        /// </summary>
        public async System.Threading.Tasks.Task ShowDialogAsync(int messageId, Action onPositiveClicked = null)
        {
            var dialog = new InventoryDialog(Context);
            dialog.SetMessage(messageId).SetPositiveButton(Resource.String.OK);
            InventoryDialog.PosDialogResult result = await dialog.Show();
            if (result == InventoryDialog.PosDialogResult.Positive && onPositiveClicked != null)
            {
                onPositiveClicked();
            }
        }

        /// <summary>
        /// HandleUIExceptionAsync uses this overload because it composes its message as text rather
        /// than as a resource id.
        /// </summary>
        public async System.Threading.Tasks.Task ShowDialogAsync(String message, Action onPositiveClicked = null)
        {
            var dialog = new InventoryDialog(Context);
            dialog.SetMessage(message).SetPositiveButton(Resource.String.OK);
            InventoryDialog.PosDialogResult result = await dialog.Show();
            if (result == InventoryDialog.PosDialogResult.Positive && onPositiveClicked != null)
            {
                onPositiveClicked();
            }
        }

        /// <summary>
        /// Returns the composed user-facing text whether or not the alert is shown, so a caller can
        /// pass displayAlert false and display the text elsewhere.
        /// </summary>
        public async System.Threading.Tasks.Task<String> HandleUIExceptionAsync(Exception ex, bool displayAlert = true, string userMessage = null, Action onPositiveClicked = null)
        {
            // Logging comes before unwrapping and before any dialog. LogException is async void
            // and is not awaited, so the dialog can appear before the database write finishes.
            BaseModel.LogException(ex); //Log to file and to Inventory tables

            // An AggregateException is replaced by its InnerException, so the type checks below
            // see the real error; other exceptions pass through unchanged.
            ex = GetInnerException(ex);
            // This default is kept for any exception that is neither type below, for example an
            // IOException ends with the ErrorGeneric text.
            int messageId = Resource.String.ErrorGeneric;
            if (ex is InventoryException)
            {
                messageId = GetErrorMessageResource((InventoryException)ex);
            }
            else if (ex is DordaViaException)
            {
                messageId = GetErrorMessageResource((DordaViaException)ex);
            }

            // messageId always comes from one of the two lookup tables or the default above, so it
            // is a resource id from this app's string table.
            String msg = Context.Resources.GetString(messageId);

            // With debug settings on, the raw exception message follows a blank line, giving
            // "<localized text>", newline, newline, "<ex.Message>". This changes both the dialog
            // text and the returned string.
            if (AppData.UseDebugSettings(Context))
                msg += System.Environment.NewLine + System.Environment.NewLine + ex.Message;

            // Awaited, so the caller's task completes only after the dialog has produced a result
            // and any onPositiveClicked callback has run.
            if (displayAlert)
                await ShowDialogAsync(msg, onPositiveClicked);

            return msg;
        }

        /// <summary>
        /// Maps status codes to user messages. Conflict shows the timeout text, InvalidParameters
        /// shows the no-scan-data text and NotFound shows the scan-validation text. Any other code
        /// gives ErrorUnknown, not ErrorGeneric.
        /// </summary>
        public static int GetErrorMessageResource(DordaViaException dordaViaException)
        {
            switch (dordaViaException.StatusCode)
            {
                case StatusCode.Conflict:
                    return Resource.String.ErrorTimeOut;
                case StatusCode.InvalidParameters:
                    return Resource.String.ErrorNoScanData;
                case StatusCode.NotAuthenticated:
                    return Resource.String.ErrorNotAuthenticated;
                case StatusCode.NotFound:
                    return Resource.String.ErrorScanValidate;
                default:
                    return Resource.String.ErrorUnknown;
            }
        }

        /// <summary>
        /// Several codes share one message. For example, InvalidQty, InvalidQtyInput and
        /// InvalidQtyNotDecimal all show InvalidQty, and the "2" variants reuse their base message.
        /// Any code without a case here falls to ErrorGeneric, so a new error code shows generic
        /// text until it is added.
        /// </summary>
        public static int GetErrorMessageResource(InventoryException inventoryException)
        {
            switch (inventoryException.ErrorCode)
            {
                case InventoryErrorCode.AreaMandatoryForCountType: return Resource.String.AreaMandatoryForCountType;
                case InventoryErrorCode.CountingTypeNotFoundError: return Resource.String.CountingTypeNotFoundError;
                case InventoryErrorCode.CountingTypeNotStartedError: return Resource.String.CountingTypeNotStartedError;
                case InventoryErrorCode.DeviceDoesNotHaveCamera: return Resource.String.DeviceDoesNotHaveCamera;
                case InventoryErrorCode.EmptyBarcodeString: return Resource.String.EmptyBarcodeString;
                case InventoryErrorCode.EmptyInputStringSupplied: return Resource.String.EmptyInputStringSupplied;
                case InventoryErrorCode.EmptyMaskForCountingType: return Resource.String.EmptyMaskForCountingType;
                case InventoryErrorCode.EmptyStatusString: return Resource.String.EmptyStatusString;
                case InventoryErrorCode.EmptyValueSplit: return Resource.String.EmptyValueSplit;
                case InventoryErrorCode.InvalidBarcode: return Resource.String.InvalidBarcode;
                case InventoryErrorCode.InvalidCapacity: return Resource.String.InvalidCapacity;
                case InventoryErrorCode.InvalidCountingType: return Resource.String.InvalidCountingType;
                case InventoryErrorCode.InvalidDimensions: return Resource.String.InvalidDimensions;
                case InventoryErrorCode.InvalidEmailAddress: return Resource.String.InvalidEmailAddress;
                case InventoryErrorCode.InvalidGlobalDimensionValue: return Resource.String.InvalidGlobalDimensionValue;
                case InventoryErrorCode.InvalidInputString: return Resource.String.InvalidInputString;
                case InventoryErrorCode.InvalidInputStringFormat: return Resource.String.InvalidInputString;
                case InventoryErrorCode.InvalidQty: return Resource.String.InvalidQty;
                case InventoryErrorCode.InvalidQtyInput: return Resource.String.InvalidQty;
                case InventoryErrorCode.InvalidQtyNotDecimal: return Resource.String.InvalidQty;
                case InventoryErrorCode.InvalidQtyInBin: return Resource.String.InvalidQtyInBin;
                case InventoryErrorCode.InvalidItemTemplateCode: return Resource.String.InvalidItemTemplateCode;
                case InventoryErrorCode.InvalidItemUOM: return Resource.String.InvalidItemUOM;
                case InventoryErrorCode.NoUnitOfMeasure: return Resource.String.InvalidItemUOM;
                case InventoryErrorCode.InvalidPrinterType: return Resource.String.InvalidPrinterType;
                case InventoryErrorCode.NoPrinterType: return Resource.String.InvalidPrinterType;
                case InventoryErrorCode.InvalidOutput: return Resource.String.InvalidOutput;
                case InventoryErrorCode.InvalidSpaceType: return Resource.String.InvalidSpaceType;
                case InventoryErrorCode.InvalidStatusForMobile: return Resource.String.InvalidStatusForMobile;
                case InventoryErrorCode.InvalidStatusForPos: return Resource.String.InvalidStatusForPos;
                case InventoryErrorCode.InvalidVariantCode: return Resource.String.InvalidVariantCode;
                case InventoryErrorCode.InvalidWarehouseStructureCode: return Resource.String.InvalidWarehouseStructureCode;
                case InventoryErrorCode.NoWarehouseStructureCode: return Resource.String.InvalidWarehouseStructureCode;
                case InventoryErrorCode.NoWarehouseStructureValue: return Resource.String.InvalidWarehouseStructureCode;
                case InventoryErrorCode.NoRecordsToInsert: return Resource.String.NoRecordsToInsert;
                case InventoryErrorCode.NoRecordWasInserted: return Resource.String.NoRecordsToInsert;
                case InventoryErrorCode.ItemBarcodeRequired: return Resource.String.ItemBarcodeRequired;
                case InventoryErrorCode.NoItemFoundByBarcode: return Resource.String.NoItemFoundByBarcode;
                case InventoryErrorCode.ValidateBarcode: return Resource.String.NoItemFoundByBarcode;
                case InventoryErrorCode.NoRecordsToDeleteInCountingEntry: return Resource.String.NoRecordsToDeleteInCountingEntry;
                case InventoryErrorCode.NoLinesInCountingType: return Resource.String.NoLinesInCountingType;
                case InventoryErrorCode.NoRecordsToDeleteInCountingEntry2: return Resource.String.NoRecordsToDeleteInCountingEntry;
                case InventoryErrorCode.NoCountingTypeReceived: return Resource.String.NoCountingTypeReceived;
                case InventoryErrorCode.NoDeviceId: return Resource.String.NoDeviceId;
                case InventoryErrorCode.NoRecordWasInserted2: return Resource.String.NoRecordsToInsert;
                case InventoryErrorCode.NoRecordsSentToPOS: return Resource.String.NoRecordsSentToPOS;
                case InventoryErrorCode.NoRecordsSentToPOS2: return Resource.String.NoRecordsSentToPOS;
                case InventoryErrorCode.NoRecordsToUpdateInCountingEntry: return Resource.String.NoRecordsToUpdateInCountingEntry;
                case InventoryErrorCode.NoEmployeeReceived: return Resource.String.NoEmployeeReceived;
                case InventoryErrorCode.NoRecordsToUpdateInCountingEntry2: return Resource.String.NoRecordsToUpdateInCountingEntry;
                case InventoryErrorCode.NoInventorySetupRecord: return Resource.String.NoInventorySetupRecord;
                case InventoryErrorCode.NoInventorySetupRecord2: return Resource.String.NoInventorySetupRecord;
                case InventoryErrorCode.NoValueReceived: return Resource.String.NoValueReceived;
                case InventoryErrorCode.NoRecordsWereUpdated: return Resource.String.NoRecordsWereUpdated;
                case InventoryErrorCode.OperationCancelled: return Resource.String.OperationCancelled;
                case InventoryErrorCode.ParsingError: return Resource.String.ParsingError;
                case InventoryErrorCode.QuantityFound: return Resource.String.QuantityFound;
                case InventoryErrorCode.RecordLineDoNotExist: return Resource.String.RecordLineDoNotExist;
                case InventoryErrorCode.RecordNotInCountingEntryTable: return Resource.String.RecordNotInCountingEntryTable;
                case InventoryErrorCode.RecordWasDeleted: return Resource.String.RecordWasDeleted;
                case InventoryErrorCode.SingleOrDefaultError: return Resource.String.SingleOrDefaultError;
                case InventoryErrorCode.StatusNotFoundError: return Resource.String.StatusNotFoundError;
                case InventoryErrorCode.StatusNotFoundError2: return Resource.String.StatusNotFoundError;
                case InventoryErrorCode.UpdateValueNotSpecified: return Resource.String.UpdateValueNotSpecified;
                case InventoryErrorCode.ValueNotInCache: return Resource.String.ValueNotInCache;
                case InventoryErrorCode.NoRecordsToInsertInCountingEntryBin: return Resource.String.NoRecordsToInsertInCountingEntryBin;
                case InventoryErrorCode.NoRecordsToInsertInCountingEntryBin2: return Resource.String.NoRecordsToInsertInCountingEntryBin;
                case InventoryErrorCode.NoRecordsToUpdateInCountingEntryBin: return Resource.String.NoRecordsToUpdateInCountingEntryBin;
                case InventoryErrorCode.NoRecordsToUpdateInCountingEntryBin2: return Resource.String.NoRecordsToUpdateInCountingEntryBin;
                case InventoryErrorCode.NoRecordsToDeleteInCountingEntryBin: return Resource.String.NoRecordsToDeleteInCountingEntryBin;
                case InventoryErrorCode.ValueWasDeleted: return Resource.String.ValueWasDeleted;
                default: return Resource.String.ErrorGeneric;
            }
        }

        /// <summary>
        /// Unwraps one level only: an AggregateException nested inside another AggregateException
        /// returns the inner aggregate, which both type checks in HandleUIExceptionAsync then miss.
        /// </summary>
        public static Exception GetInnerException(Exception exception)
        {
            if (exception is AggregateException)
                return exception.InnerException;

            return exception;
        }

        /// <summary>
        /// async void: callers cannot await it. A failed database write is skipped, so logging
        /// never crashes the app that is handling an error.
        /// </summary>
        public static async void LogException(Exception ex)
        {
            // Unwrapped here too, because callers pass the exception as caught;
            // HandleUIExceptionAsync calls this before its own unwrapping.
            ex = GetInnerException(ex);

            //log to file
            LogUtils.Log(ex.Message);
            // StackTrace is null for an exception that was created but never thrown; in that case
            // only the message line is written.
            if (null != ex.StackTrace)
                LogUtils.Log(ex.StackTrace);

            //log to Db
            try
            {
                // A new service and repository are built on each call, so nothing is shared
                // between log entries and no setup is needed before logging.
                var logService = new LogService(new LogRepository());
                await logService.LogSaveAsync(ex);
            }
            catch (Exception)
            {
                // The error is already in the log file; the database entry is left out.
            }
        }
    }
}
