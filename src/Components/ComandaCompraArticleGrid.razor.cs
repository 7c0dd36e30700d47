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
			// The numbers passed to the builder are fixed per source position and are used by
			// Blazor to diff renders. Keep each one a unique literal, and never reuse or compute
			// them.
			__builder.OpenComponent<DxLoadingPanel>(0);
			__builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
			__builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
			__builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
			__builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildLoadingPanelContent);
			__builder.CloseComponent();

			// Its Visible flag comes from the controller, so deletes only go through after the
			// user confirms.
			__builder.OpenComponent<AdsDeleteMessagePopup>(97);
			__builder.AddComponentParameter(98, "Visible", Controller.MostrarEliminarModelPopupVisible);
			__builder.AddComponentParameter(99, "HeaderText", Controller.BuscarTrad("Eliminar"));
			__builder.AddComponentParameter(100, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
			__builder.AddComponentParameter(101, "PrimaryText", Controller.BuscarTrad("Si"));
			__builder.AddComponentParameter(102, "SecondaryText", Controller.BuscarTrad("No"));
			// The bool the popup passes back is ignored. Passing this as the receiver makes the
			// grid re-render once the handler's task completes.
			__builder.AddComponentParameter(103, "OnClickPrimary",
				EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
			__builder.AddComponentParameter(104, "OnClickSecondary",
				EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
			__builder.CloseComponent();
		}
	}

	private void BuildLoadingPanelContent(RenderTreeBuilder __builder2)
	{
		__builder2.OpenComponent<DxStackLayout>(5);
		__builder2.AddComponentParameter(6, "CssClass", "w-100");
		__builder2.AddComponentParameter(7, "Orientation", Orientation.Horizontal);
		__builder2.AddAttribute(8, "Items", (RenderFragment)BuildStackItems);
		__builder2.CloseComponent();
	}

	private void BuildStackItems(RenderTreeBuilder __builder3)
	{
		// Grid de dades
		__builder3.OpenComponent<AdsGrid>(9);
		__builder3.AddComponentParameter(10, "Data", Controller.DataSource);
		__builder3.AddComponentParameter(11, "KeyFieldNames", Controller.KeyFieldNames);
		__builder3.AddComponentParameter(12, "CssClass", "mt-1");
		__builder3.AddAttribute(13, "Columns", (RenderFragment)BuildColumns);
		__builder3.AddAttribute(85, "TotalSummary", (RenderFragment)BuildTotalSummary);
		// Blazor only sets GridRef after the grid has rendered, so the controller cannot use it
		// during the first render.
		__builder3.AddComponentReferenceCapture(91, c => Controller.GridRef = (AdsGrid)c);
		__builder3.CloseComponent();

		// The form exists in the tree only while ShowPopupForm is true. Each opening builds a new
		// instance with the current PKeys and PopupFormAction.
		if (Controller.ShowPopupForm)
		{
			__builder3.OpenComponent<ComandaCompraArticleForm>(92);
			__builder3.AddComponentParameter(93, "RootModel", Controller.RootModel);
			__builder3.AddComponentParameter(94, "Pkeys", Controller.PKeys);
			__builder3.AddComponentParameter(95, "PopupFormAction", Controller.PopupFormAction);
			__builder3.AddComponentParameter(96, "OnFormIsClosing",
				EventCallback.Factory.Create(this, Controller.PopupFormIsClosedAsync));
			__builder3.CloseComponent();
		}
	}

	private void BuildColumns(RenderTreeBuilder __builder4)
	{
		// Checked on every header render, so the new button appears or disappears as CanAltaRecord
		// changes.
		RenderFragment<GridCommandColumnHeaderTemplateContext> headerTemplate = context => __builder5 =>
		{
			if (Controller.CanAltaRecord())
			{
				__builder5.OpenComponent<DxButton>(17);
				__builder5.AddComponentParameter(18, "name", "tt-new-model");
				__builder5.AddComponentParameter(19, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.AltaModelAsync()));
				__builder5.AddComponentParameter(20, "title", Controller.BuscarTrad("Nou"));
				__builder5.AddComponentParameter(21, "RenderStyle", ButtonRenderStyle.Primary);
				__builder5.AddComponentParameter(22, "IconCssClass", "fa-solid fa-plus ads-icon");
				__builder5.CloseComponent();
			}
		};

		// Each row's buttons act on that row's DataItem. Each button is shown only when its
		// permission check passes.
		RenderFragment<GridCommandColumnCellDisplayTemplateContext> cellDisplayTemplate = context => __builder5 =>
		{
			if (Controller.CanModificarRecord())
			{
				__builder5.OpenComponent<DxButton>(24);
				__builder5.AddComponentParameter(25, "name", "tt-edit-model");
				__builder5.AddComponentParameter(26, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.ModificarModelAsync(context.DataItem)));
				__builder5.AddComponentParameter(27, "title", Controller.BuscarTrad("Editar"));
				__builder5.AddComponentParameter(28, "RenderStyle", ButtonRenderStyle.Primary);
				__builder5.AddComponentParameter(29, "IconCssClass", "fa-solid fa-pen ads-icon");
				__builder5.CloseComponent();
			}

			if (Controller.CanClonarRecord())
			{
				__builder5.OpenComponent<DxButton>(30);
				__builder5.AddComponentParameter(31, "name", "tt-clone-model");
				__builder5.AddComponentParameter(32, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.ClonarModelAsync(context.DataItem)));
				__builder5.AddComponentParameter(33, "title", Controller.BuscarTrad("Clonar"));
				__builder5.AddComponentParameter(34, "RenderStyle", ButtonRenderStyle.Primary);
				__builder5.AddComponentParameter(35, "IconCssClass", "fa-solid fa-clone ads-icon");
				__builder5.CloseComponent();
			}

			if (Controller.CanEliminarRecord())
			{
				__builder5.OpenComponent<DxButton>(36);
				__builder5.AddComponentParameter(37, "name", "tt-delete-model");
				__builder5.AddComponentParameter(38, "Click",
					EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.EliminarModelAsync(context.DataItem)));
				__builder5.AddComponentParameter(39, "title", Controller.BuscarTrad("Eliminar"));
				__builder5.AddComponentParameter(40, "RenderStyle", ButtonRenderStyle.Primary);
				__builder5.AddComponentParameter(41, "IconCssClass", "fa-solid fa-trash ads-icon");
				__builder5.CloseComponent();
			}
		};

		// Sorting and the total use the numeric PreuDivisa. The cell shows the preformatted
		// PreuDivisaAmbMask text instead.
		RenderFragment<GridDataColumnCellDisplayTemplateContext> preuTemplate = context => __builder5 =>
			__builder5.AddContent(77, context.GetRowValue("PreuDivisaAmbMask"));

		// Same split as the price: the raw ImportLiniaDivisa feeds sorting and the sum, while the
		// cell shows ImportLiniaDivisaAmbMask.
		RenderFragment<GridDataColumnCellDisplayTemplateContext> importLiniaTemplate = context => __builder5 =>
			__builder5.AddContent(84, context.GetRowValue("ImportLiniaDivisaAmbMask"));

		__builder4.OpenComponent<DxGridCommandColumn>(14);
		__builder4.AddComponentParameter(15, "Width", "120px");
		__builder4.AddAttribute(16, "HeaderTemplate", headerTemplate);
		__builder4.AddAttribute(23, "CellDisplayTemplate", cellDisplayTemplate);
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(43);
		__builder4.AddComponentParameter(44, "Caption", Controller.BuscarTrad("Article"));
		__builder4.AddComponentParameter(45, "FieldName", "CodiArticle");
		__builder4.AddComponentParameter(46, "Width", "150px");
		// Rows start sorted by article code, ascending.
		__builder4.AddComponentParameter(47, "SortIndex", 0);
		__builder4.AddComponentParameter(48, "SortOrder", GridColumnSortOrder.Ascending);
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(50);
		__builder4.AddComponentParameter(51, "Caption", Controller.BuscarTrad("Descripció"));
		__builder4.AddComponentParameter(52, "FieldName", "Descripcio");
		// The description takes the width the fixed-width columns leave free.
		__builder4.AddComponentParameter(53, "Width", "100%");
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(55);
		__builder4.AddComponentParameter(56, "Caption", Controller.BuscarTrad("Tipus unitat"));
		__builder4.AddComponentParameter(57, "FieldName", "CodiUnitatArticle");
		__builder4.AddComponentParameter(58, "Width", "150px");
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(60);
		__builder4.AddComponentParameter(61, "Caption", Controller.BuscarTrad("Quantitat"));
		__builder4.AddComponentParameter(62, "FieldName", "Quantitat2");
		__builder4.AddComponentParameter(63, "Width", "150px");
		// n2 shows two decimals, so 3.5 displays as 3.50, using the current culture's separators.
		__builder4.AddComponentParameter(64, "DisplayFormat", "n2");
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(66);
		__builder4.AddComponentParameter(67, "Caption", Controller.BuscarTrad("Quantitat Pendent"));
		__builder4.AddComponentParameter(68, "FieldName", "Quantitat2Pendent");
		__builder4.AddComponentParameter(69, "Width", "150px");
		__builder4.AddComponentParameter(70, "DisplayFormat", "n2");
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(72);
		__builder4.AddComponentParameter(73, "Caption", Controller.BuscarTrad("Preu"));
		__builder4.AddComponentParameter(74, "FieldName", "PreuDivisa");
		__builder4.AddComponentParameter(75, "Width", "100px");
		__builder4.AddAttribute(76, "CellDisplayTemplate", preuTemplate);
		__builder4.CloseComponent();

		__builder4.OpenComponent<DxGridDataColumn>(79);
		__builder4.AddComponentParameter(80, "Caption", Controller.BuscarTrad("Import línia"));
		__builder4.AddComponentParameter(81, "FieldName", "ImportLiniaDivisa");
		__builder4.AddComponentParameter(82, "Width", "120px");
		__builder4.AddAttribute(83, "CellDisplayTemplate", importLiniaTemplate);
		__builder4.CloseComponent();
	}

	/// <summary>
	/// The sum runs over the raw ImportLiniaDivisa values, not the masked text. It is formatted
	/// with the root model's DecimalImport.
	/// </summary>
	private void BuildTotalSummary(RenderTreeBuilder __builder4)
	{
		__builder4.OpenComponent<DxGridSummaryItem>(86);
		__builder4.AddComponentParameter(87, "SummaryType", GridSummaryItemType.Sum);
		__builder4.AddComponentParameter(88, "Name", "Custom");
		__builder4.AddComponentParameter(89, "FieldName", "ImportLiniaDivisa");
		__builder4.AddComponentParameter(90, "ValueDisplayFormat", Controller.RootModel.DecimalImport);
		__builder4.CloseComponent();
	}
}
