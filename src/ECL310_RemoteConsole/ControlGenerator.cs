/*
 * Builds the remote console's parameter pages from a parsed configuration. Generate walks each
 * group that has parameters and lays out one row of controls per parameter in a scrollable panel.
 * It then adds the panel as a page in the navigation frame and adds a matching accordion item. The
 * caller's dictionaries receive two links: accordion item to page, for switching pages, and editor
 * to parameter number, for reading or writing values. Minimum, maximum and default are divided by
 * the parameter's scale before they are shown.
 */
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using Drivers.Dorrevia.X10.Descriptors.Manifest;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ECL310_RemoteConsole {
	static class ControlGenerator {
		public static void Generate(Configuration configuration, NavigationFrame navigationFrame, AccordionControlElement accordionControlElement, Dictionary<AccordionControlElement, NavigationPage> accordionPage, Dictionary<SpinEdit, ushort> parameterSpinEditors) {
			if(configuration == null) {
				throw new ArgumentNullException(nameof(configuration));
			}
			// Conversion IDs must be unique; a duplicate makes ToDictionary throw and nothing is
			// generated. A description without conversions gives no dictionary.
			var conversions = configuration.ConversionsRoot?.Conversions?.ToDictionary(x => x.Conversions_ID);
			// DeviceInfo and its Groups must be non-null. A group with no parameters gets neither
			// a page nor an accordion item, so page order follows only the groups that have
			// parameters.
			foreach(var group in configuration.DeviceInfo.Groups) {
				if(group.Parameters != null) {
					NavigationPage accordionPg = new NavigationPage();
					XtraScrollableControl scroll = new XtraScrollableControl() {
						Dock = System.Windows.Forms.DockStyle.Fill,
						Location = new Point(0, 0)
					};
					for(int i = 0; i < group.Parameters.Length; i++) {
						// Each row sits 26 pixels below the last; labels start at 15 and the
						// 20-pixel-high editor at 12, across columns for number, name, limits,
						// editor and unit.
						var item = group.Parameters[i];
						//PNU
						CreateParameterIdLabel(scroll, i, item);
						//Parameter name
						CreateParameterNameLabel(scroll, i, item);
						//Scale, Min, Max
						var itemMaxValue = GetScaledValue(item.Max, item.Scale);
						var itemMinValue = GetScaledValue(item.Min, item.Scale);
						//Parameter limits range label
						CreateParameterLimitLabel(scroll, i, item, itemMaxValue, itemMinValue);
						//Parameter editor
						CreateParameterEditor(parameterSpinEditors, scroll, i, item, itemMaxValue, itemMinValue);
						//Unit
						CreateParameterUnitLabel(scroll, i, item);
					}
					accordionPg.Controls.Add(scroll);
					navigationFrame.Controls.Add(accordionPg);
					navigationFrame.Pages.Add(accordionPg);
					// The item's name is built from the caption, so two groups with the same
					// caption give items of the same name.
					AccordionControlElement groupElement = new AccordionControlElement();
					groupElement.Name = group.Caption + "AccordionControlElement";
					groupElement.Style = ElementStyle.Item;
					groupElement.Text = group.Caption;
					accordionControlElement.Elements.Add(groupElement);
					accordionPage[groupElement] = accordionPg;
				}
			}
			// Shows the first generated page.
			navigationFrame.SelectedPageIndex = 0;
		}

		private static void CreateParameterUnitLabel(XtraScrollableControl scroll, int i, Parameter item) {
			if(!string.IsNullOrWhiteSpace(item.Unit)) {
				LabelControl unitLabel = new LabelControl() {
					Location = new Point(367, 15 + 26 * i),
					Text = item.Unit
				};
				scroll.Controls.Add(unitLabel);
			}
		}

		private static void CreateParameterEditor(Dictionary<SpinEdit, ushort> parameterSpinEditors, XtraScrollableControl scroll, int i, Parameter item, double itemMaxValue, double itemMinValue) {
			SpinEdit paramSpinEdit = new SpinEdit() {
				EditValue = new Decimal(new Int32[] { item.Default_val, 0, 0, 0 }),
				Location = new Point(300, 12 + 26 * i),
				Name = item.Caption + "SpinEdit",
				Size = new Size(61, 20),
				ToolTip = item.Description
			};
			if(item.Scale == 1 || item.Scale == 0) {
				paramSpinEdit.Properties.MaskSettings.Set("mask", "d");
			} else {
				// Decimal places come from log10 of the scale, rounded up, so scale 100 gives mask f2
				// and step 0.01, and scale 2 gives mask f1 and step 0.5.
				paramSpinEdit.Properties.MaskSettings.Set("mask", $"f{Math.Ceiling(Math.Log10(item.Scale))}");
				paramSpinEdit.Properties.Increment = Convert.ToDecimal(1.0 / item.Scale);
			}
			paramSpinEdit.Properties.UseMaskAsDisplayFormat = true;
			paramSpinEdit.Properties.MaxValue = Convert.ToDecimal(itemMaxValue);
			paramSpinEdit.Properties.MinValue = Convert.ToDecimal(itemMinValue);
			// A parameter that is not writable loses its spin buttons and becomes read-only,
			// leaving only the value visible.
			if(!Boolean.Parse(item.Writable)) {
				paramSpinEdit.Properties.Buttons.Clear();
				paramSpinEdit.ReadOnly = true;
			}
			// Replaces the initial unscaled value with the default passed through the same scaling
			// as the limits.
			paramSpinEdit.EditValue = GetScaledValue(item.Default_val, item.Scale);
			scroll.Controls.Add(paramSpinEdit);
			// Links the editor to its parameter number for the caller.
			parameterSpinEditors[paramSpinEdit] = item.PNU;
		}

		private static void CreateParameterLimitLabel(XtraScrollableControl scroll, int i, Parameter item, double itemMaxValue, double itemMinValue) {
			// Only writable parameters get a limits label; for Min 50, Max 900 and Scale 10 it
			// reads [5:90].
			if(Boolean.Parse(item.Writable)) {
				LabelControl paramLimitsLabel = new LabelControl {
					Location = new Point(230, 15 + 26 * i),
					Text = $"[{itemMinValue}:{itemMaxValue}]"
				};
				scroll.Controls.Add(paramLimitsLabel);
			}
		}

		private static void CreateParameterNameLabel(XtraScrollableControl scroll, int i, Parameter item) {
			LabelControl paramNameLabel = new LabelControl() {
				Location = new Point(55, 15 + 26 * i),
				Name = item.Caption + "LabelControl",
				Text = item.Caption,
				ToolTip = item.Description
			};
			scroll.Controls.Add(paramNameLabel);
		}

		private static void CreateParameterIdLabel(XtraScrollableControl scroll, int i, Parameter item) {
			LabelControl pnuLabel = new LabelControl() {
				Location = new Point(6, 15 + 26 * i),
				Text = item.PNU.ToString()
			};
			scroll.Controls.Add(pnuLabel);
		}

		/// <summary>
		/// A scale of 0 means unscaled and returns the value as is, avoiding a division by zero;
		/// any other scale divides, so 215 with scale 10 gives 21.5.
		/// </summary>
		private static double GetScaledValue(long value, int scale) {
			return scale == 0 ? value : (Double)value / scale;
		}
	}
}
