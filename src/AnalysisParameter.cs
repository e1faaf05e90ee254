/*
 * Holds the settings for one frequency sweep and its plot: the sweep range and point count, which
 * network traces to draw, and the axis and number formats. The constructor fills in the defaults.
 * The Description and Category attributes let a property grid label and group each property. The
 * class is marked serializable, so all the settings can be serialized as one object.
 */
using System.ComponentModel;

namespace ABCDmatrix
{
	[System.Serializable()]
	public class AnalysisParameter
	{
		/// <summary>
		/// The defaults give a 1 Hz to 1 GHz sweep of 400 points that shows only input impedance.
		/// FromNode, ToNode, ShowPowerTransfer and the trailing axis fields keep their zero or
		/// false defaults.
		/// </summary>
		public AnalysisParameter()
		{
			// Set default values:
			StartFrequency = 1;
			StopFrequency = 1000000000.0;
			NumberPoints = 400;
			ShowInputZ = true;
			ShowVoltageTransfer = false;
			ShowNetworkS11 = false;
			// 50 ohms is the reference impedance used when input impedance is drawn as S11.
			RefResistanceS11Display = 50.0;
			FrequencyAxisFormat = AxisFormat.Linear;
			YAxisFormat = AxisFormat.Linear;
			Y2AxisFormat = AxisFormat.Linear;
			InputZFormat = ComplexFormat.MagnitudePhase;
		}

		#region Properties

		#region Display Parameters
		
		[Description("Node to display the analysis start point")]
		[Category("Display Parameter")]
		public int FromNode { get; set; }
		
		[Description("Node to display the analysis end point")]
		[Category("Display Parameter")]
		public int ToNode { get; set; }

		#endregion

		#region Analysis Parameters

		[Description("Frequency to Start the analysis.")]
		[Category("Analysis Parameter")]
		public double StartFrequency { get; set; }

		[Description("Frequency to Stop the analysis.")]
		[Category("Analysis Parameter")]
		public double StopFrequency { get; set; }

		[Description("Number of points in the Frequency sweep.")]
		[Category("Analysis Parameter")]
		public int NumberPoints { get; set; }

		[Description("Reference resistance for S11 display")]
		[Category("Analysis Parameter")]
		public double RefResistanceS11Display { get; set; }

		#endregion

		#region Display Options

		[Description("Frequency Axis Type.")]
		[Category("Linear / Log Scale")]
		public AxisFormat FrequencyAxisFormat { get; set; }

		[Description("Y Axis Type.")]
		[Category("Linear / Log Scale")]
		public AxisFormat YAxisFormat { get; set; }

		[Description("Y2 Axis Type.")]
		[Category("Linear / Log Scale")]
		public AxisFormat Y2AxisFormat { get; set; }

		[Description("Network Input Impedance.")]
		[Category("Trace Display")]
		public bool ShowInputZ { get; set; }

		[Description("Network Voltage Transfer Function.")]
		[Category("Trace Display")]
		public bool ShowVoltageTransfer { get; set; }

		[Description("Network Power Transfer Function.")]
		[Category("Trace Display")]
		public bool ShowPowerTransfer { get; set; }

		[Description("Network Input Impedance as S11.")]
		[Category("Trace Display")]
		public bool ShowNetworkS11 { get; set; }

		[Description("Input Impedance Format")]
		[Category("Trace Format")]
		public ComplexFormat InputZFormat { get; set; }
		#endregion
		/// <summary>
		/// These are plain fields, not properties, so a property grid, which lists only properties,
		/// does not show them. Yauto false with Ymin and Ymax both zero is their starting state.
		/// </summary>
		public bool Yauto;
		public double Ymin;

		public double Ymax;
		public bool Xauto;
		#endregion
	}
}
