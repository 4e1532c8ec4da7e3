/*
 * Shows the variants of one item and returns the chosen variant's id to the caller as its result.
 * ItemLookupFragment reads that result in OnActivityResult.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using Presentation.Activities.SelectDocument;
using Presentation.Models;

namespace Presentation.Activities.Lookup
{
    /// <summary>
    /// The variants of the item in the ItemId extra; tapping one returns its id as VariantId.
    /// </summary>
    [Activity(Label = "Variant", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class VariantActivity : DocumentListActivity<VariantRegistration>
    {
        /// <summary>
        /// OnCreate is async void, so the list fills only after the variant query completes, which
        /// is after OnCreate has returned to the framework.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = GetString(Resource.String.variant_title);
            ShowItems(await new ItemModel(this).VariantsGetByItemId(Intent.GetStringExtra("ItemId")), Resource.String.variant_none);
        }

        protected override string RowTitle(VariantRegistration variant)
        {
            // Empty dimensions leave extra spaces inside the title, because Trim strips only the
            // ends. For example, "Red", "", "L" and three empties give "Red  L".
            return string.Join(" ", new[] { variant.Dimension1, variant.Dimension2, variant.Dimension3, variant.Dimension4, variant.Dimension5, variant.Dimension6 }).Trim();
        }

        protected override string RowDetail(VariantRegistration variant)
        {
            return variant.Id;
        }

        protected override void ItemClicked(VariantRegistration variant)
        {
            Intent result = new Intent();
            result.PutExtra("VariantId", variant.Id);
            // Leaving with back, without tapping a row, keeps the default cancelled result, so the
            // caller opens nothing.
            SetResult(Result.Ok, result);
            Finish();
        }
    }
}
