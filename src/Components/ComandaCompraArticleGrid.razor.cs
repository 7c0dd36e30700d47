/*
 * Renders a grid of article lines inside a loading panel, plus a delete-confirmation popup,
 * reading all state and permissions from Controller on each render. BuildRenderTree emits the
 * loading panel, whose content comes from BuildLoadingPanelContent. That content holds
 * BuildStackItems, which adds the grid with its columns (BuildColumns) and its total
 * (BuildTotalSummary), and an optional popup form. Button clicks, popup answers and form closing
 * are handed to Controller's async methods. The grid instance is stored back into
 * Controller.GridRef, so the controller and this view share the grid through it.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

public class ComandaCompraArticleGrid : ComandaCompraArticleGridBase
{
	/// <summary>
	/// Renders nothing until both the controller and its root model exist, because later fragments
	/// read RootModel (for example DecimalImport in the total).
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		if (Controller != null && Controller.RootModel != null)
		{
			// The panel wraps the whole grid, and its Visible value is read from
			// Controller.IsLoadingGrid again on every render, so the overlay follows the
			// controller's loading flag.
			__builder.OpenComponent<DxLoadingPanel>(0);
			__builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
			__builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
			__builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
			// The method group is cast to RenderFragment so the panel can invoke it with its own
			// builder; the numbering then continues from 5 inside that fragment.
			__builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildLoadingPanelContent);
			__builder.CloseComponent();

			// The delete popup sits beside the loading panel, not inside it, and stays in the tree
			// whenever the guard passes; only its Visible value changes.
			__builder.OpenComponent<AdsDeleteMessagePopup>(97);
			__builder.AddComponentParameter(98, "Visible", Controller.MostrarEliminarModelPopupVisible);
			__builder.AddComponentParameter(99, "HeaderText", Controller.BuscarTrad("Eliminar"));
			__builder.AddComponentParameter(100, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
			__builder.AddComponentParameter(101, "PrimaryText", Controller.BuscarTrad("Si"));
			__builder.AddComponentParameter(102, "SecondaryText", Controller.BuscarTrad("No"));
			// Both answers use the bool overload, so the popup's buttons pass a bool to the
			// controller's accept and reject handlers.
			__builder.AddComponentParameter(103, "OnClickPrimary",
				EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
			__builder.AddComponentParameter(104, "OnClickSecondary",
				EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
			__builder.CloseComponent();
		}
	}

	/// <summary>
	/// The stack layout is horizontal and full width, so the grid and the optional form are laid
	/// out side by side in one row.
	/// </summary>
	private void BuildLoadingPanelContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxStackLayout>(5);
		builder.AddComponentParameter(6, "CssClass", "w-100");
		builder.AddComponentParameter(7, "Orientation", Orientation.Horizontal);
		builder.AddAttribute(8, "Items", (RenderFragment)BuildStackItems);
		builder.CloseComponent();
	}

	private void BuildStackItems(RenderTreeBuilder builder)
	{
		// Grid de dades
		builder.OpenComponent<AdsGrid>(9);
		// KeyFieldNames tells the grid which fields identify a row, so rows can be told apart when
		// DataSource changes between renders.
		builder.AddComponentParameter(10, "Data", Controller.DataSource);
		builder.AddComponentParameter(11, "KeyFieldNames", Controller.KeyFieldNames);
		builder.AddComponentParameter(12, "CssClass", "mt-1");
		builder.AddAttribute(13, "Columns", (RenderFragment)BuildColumns);
		builder.AddAttribute(85, "TotalSummary", (RenderFragment)BuildTotalSummary);
		// The captured reference is assigned only once the grid has been rendered, so
		// Controller.GridRef cannot be relied on before the first render.
		builder.AddComponentReferenceCapture(91, c => Controller.GridRef = (AdsGrid)c);
		builder.CloseComponent();

		// While ShowPopupForm is false the form component is absent from the tree, so each time it
		// becomes true a new form instance is created from the current RootModel, PKeys and
		// PopupFormAction.
		if (Controller.ShowPopupForm)
		{
			builder.OpenComponent<ComandaCompraArticleForm>(92);
			builder.AddComponentParameter(93, "RootModel", Controller.RootModel);
			builder.AddComponentParameter(94, "Pkeys", Controller.PKeys);
			builder.AddComponentParameter(95, "PopupFormAction", Controller.PopupFormAction);
			// This uses the untyped Create overload, so the closing callback carries no value,
			// unlike the typed callbacks above.
			builder.AddComponentParameter(96, "OnFormIsClosing",
				EventCallback.Factory.Create(this, Controller.PopupFormIsClosedAsync));
			builder.CloseComponent();
		}
	}

	private void BuildColumns(RenderTreeBuilder builder)
	{
		// The header shows the "new" button only when CanAltaRecord() is true; otherwise the
		// command column header is empty.
		RenderFragment<GridCommandColumnHeaderTemplateContext> headerTemplate = context => headerBuilder =>
		{
			if (Controller.CanAltaRecord())
			{
				headerBuilder.OpenComponent<DxButton>(17);
				headerBuilder.AddComponentParameter(18, "name", "tt-new-model");
				headerBuilder.AddComponentParameter(19, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.AltaModelAsync()));
				headerBuilder.AddComponentParameter(20, "title", Controller.BuscarTrad("Nou"));
				headerBuilder.AddComponentParameter(21, "RenderStyle", ButtonRenderStyle.Primary);
				headerBuilder.AddComponentParameter(22, "IconCssClass", "fa-solid fa-plus ads-icon");
				headerBuilder.CloseComponent();
			}
		};

		// Each of the three row buttons has its own permission check, so a row can show anywhere
		// from none to all three buttons.
		RenderFragment<GridCommandColumnCellDisplayTemplateContext> cellDisplayTemplate = context => cellBuilder =>
		{
			if (Controller.CanModificarRecord())
			{
				cellBuilder.OpenComponent<DxButton>(24);
				cellBuilder.AddComponentParameter(25, "name", "tt-edit-model");
				cellBuilder.AddComponentParameter(26, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.ModificarModelAsync(context.DataItem)));
				cellBuilder.AddComponentParameter(27, "title", Controller.BuscarTrad("Editar"));
				cellBuilder.AddComponentParameter(28, "RenderStyle", ButtonRenderStyle.Primary);
				cellBuilder.AddComponentParameter(29, "IconCssClass", "fa-solid fa-pen ads-icon");
				cellBuilder.CloseComponent();
			}

			if (Controller.CanClonarRecord())
			{
				cellBuilder.OpenComponent<DxButton>(30);
				cellBuilder.AddComponentParameter(31, "name", "tt-clone-model");
				cellBuilder.AddComponentParameter(32, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.ClonarModelAsync(context.DataItem)));
				cellBuilder.AddComponentParameter(33, "title", Controller.BuscarTrad("Clonar"));
				cellBuilder.AddComponentParameter(34, "RenderStyle", ButtonRenderStyle.Primary);
				cellBuilder.AddComponentParameter(35, "IconCssClass", "fa-solid fa-clone ads-icon");
				cellBuilder.CloseComponent();
			}

			if (Controller.CanEliminarRecord())
			{
				cellBuilder.OpenComponent<DxButton>(36);
				cellBuilder.AddComponentParameter(37, "name", "tt-delete-model");
				cellBuilder.AddComponentParameter(38, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.EliminarModelAsync(context.DataItem)));
				cellBuilder.AddComponentParameter(39, "title", Controller.BuscarTrad("Eliminar"));
				cellBuilder.AddComponentParameter(40, "RenderStyle", ButtonRenderStyle.Primary);
				cellBuilder.AddComponentParameter(41, "IconCssClass", "fa-solid fa-trash ads-icon");
				cellBuilder.CloseComponent();
			}
		};

		// The column is bound to PreuDivisa, but each cell shows the text from PreuDivisaAmbMask,
		// read from the same row by field name. Sorting and the bound value use the numeric field,
		// while the display uses the masked text.
		RenderFragment<GridDataColumnCellDisplayTemplateContext> preuTemplate = context => cellBuilder =>
			cellBuilder.AddContent(77, context.GetRowValue("PreuDivisaAmbMask"));

		// As with the price column, the cell shows ImportLiniaDivisaAmbMask, while the column and
		// the total summary still use the numeric ImportLiniaDivisa.
		RenderFragment<GridDataColumnCellDisplayTemplateContext> importLiniaTemplate = context => cellBuilder =>
			cellBuilder.AddContent(84, context.GetRowValue("ImportLiniaDivisaAmbMask"));

		builder.OpenComponent<DxGridCommandColumn>(14);
		builder.AddComponentParameter(15, "Width", "120px");
		builder.AddAttribute(16, "HeaderTemplate", headerTemplate);
		builder.AddAttribute(23, "CellDisplayTemplate", cellDisplayTemplate);
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(43);
		builder.AddComponentParameter(44, "Caption", Controller.BuscarTrad("Article"));
		builder.AddComponentParameter(45, "FieldName", "CodiArticle");
		builder.AddComponentParameter(46, "Width", "150px");
		// SortIndex 0 makes CodiArticle the first sort key, so rows are ordered by article code
		// ascending when the grid first renders.
		builder.AddComponentParameter(47, "SortIndex", 0);
		builder.AddComponentParameter(48, "SortOrder", GridColumnSortOrder.Ascending);
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(50);
		builder.AddComponentParameter(51, "Caption", Controller.BuscarTrad("Descripció"));
		builder.AddComponentParameter(52, "FieldName", "Descripcio");
		// A 100% width lets the description column take the space the fixed-width columns leave.
		builder.AddComponentParameter(53, "Width", "100%");
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(55);
		builder.AddComponentParameter(56, "Caption", Controller.BuscarTrad("Tipus unitat"));
		builder.AddComponentParameter(57, "FieldName", "CodiUnitatArticle");
		builder.AddComponentParameter(58, "Width", "150px");
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(60);
		builder.AddComponentParameter(61, "Caption", Controller.BuscarTrad("Quantitat"));
		builder.AddComponentParameter(62, "FieldName", "Quantitat2");
		builder.AddComponentParameter(63, "Width", "150px");
		// The "n2" format shows two decimals with group separators, so a value of 1234.5 is shown
		// as 1,234.50 under an English culture.
		builder.AddComponentParameter(64, "DisplayFormat", "n2");
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(66);
		builder.AddComponentParameter(67, "Caption", Controller.BuscarTrad("Quantitat Pendent"));
		builder.AddComponentParameter(68, "FieldName", "Quantitat2Pendent");
		builder.AddComponentParameter(69, "Width", "150px");
		builder.AddComponentParameter(70, "DisplayFormat", "n2");
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(72);
		builder.AddComponentParameter(73, "Caption", Controller.BuscarTrad("Preu"));
		builder.AddComponentParameter(74, "FieldName", "PreuDivisa");
		builder.AddComponentParameter(75, "Width", "100px");
		builder.AddAttribute(76, "CellDisplayTemplate", preuTemplate);
		builder.CloseComponent();

		builder.OpenComponent<DxGridDataColumn>(79);
		builder.AddComponentParameter(80, "Caption", Controller.BuscarTrad("Import línia"));
		builder.AddComponentParameter(81, "FieldName", "ImportLiniaDivisa");
		builder.AddComponentParameter(82, "Width", "120px");
		builder.AddAttribute(83, "CellDisplayTemplate", importLiniaTemplate);
		builder.CloseComponent();
	}

	private void BuildTotalSummary(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxGridSummaryItem>(86);
		// The sum is taken over the numeric ImportLiniaDivisa values, not the masked strings shown
		// in the cells; for example, lines of 10.25 and 4.75 give a total of 15.00.
		builder.AddComponentParameter(87, "SummaryType", GridSummaryItemType.Sum);
		builder.AddComponentParameter(88, "Name", "Custom");
		builder.AddComponentParameter(89, "FieldName", "ImportLiniaDivisa");
		// The total is formatted with the root model's DecimalImport value rather than with the
		// per-row masks, so its decimals can differ from the cells above it.
		builder.AddComponentParameter(90, "ValueDisplayFormat", Controller.RootModel.DecimalImport);
		builder.CloseComponent();
	}
}
