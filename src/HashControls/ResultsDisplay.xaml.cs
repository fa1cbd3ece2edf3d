/*
 * Shows one of four result states by restyling two images and a text box and writing that state's
 * message. Setting State re-renders at once. All constructors chain to the four-message one, which
 * fills any unsupplied message with its default and then sets InputNeeded. A message property
 * changed later appears only on the next State assignment.
 */
using System;

namespace HashCalculator.HashControls
{
	public partial class ResultsDisplay
	{
		#region Enumerations, etc.

		public enum ResultsState
		{
			InputNeeded,
			Processing,
			Pass,
			Fail,
		}

		#endregion // Enumerations, etc.

		#region Constants

		private const string DefaultPassedMessage = "Passed";
		private const string DefaultFailedMessage = "Failed";
		private const string DefaultInputNeededMessage = "Please enter the required information";
		private const string DefaultProcessingMessage = "Please wait...";

		#endregion // Constants

		#region Properties

		public string PassedMessage { get; set; }
		public string FailedMessage { get; set; }
		public string InputNeededMessage { get; set; }
		public string ProcessingMessage { get; set; }

		/// <summary>
		/// The setter re-renders even when the value is unchanged, so reassigning State refreshes
		/// the text after a message property is edited.
		/// </summary>
		public ResultsState State
		{
			get { return(_state); }
			set
			{
				_state = value;
				UpdateControlForState();
			}
		}
		private ResultsState _state;

		#endregion // Properties

		#region Constructors

		public ResultsDisplay()
			: this(DefaultPassedMessage, DefaultFailedMessage)
		{
		}

		public ResultsDisplay(string passMessage, string failMessage)
			: this(passMessage, failMessage, DefaultInputNeededMessage, DefaultProcessingMessage)
		{
		}

		public ResultsDisplay(string passMessage, string failMessage, string inputNeededMessage, string processingMessage)
		{
			InitializeComponent();

			PassedMessage = passMessage;
			FailedMessage = failMessage;
			InputNeededMessage = inputNeededMessage;
			ProcessingMessage = processingMessage;

			// Must follow the message assignments, because rendering reads InputNeededMessage.
			State = ResultsState.InputNeeded;
		}

		#endregion // Constructors

		#region Control State

		/// <summary>
		/// The images' styles are set to null in InputNeeded and Processing, clearing any pass or
		/// fail style left from a previous state. FindResource throws if a style key cannot be
		/// found.
		/// </summary>
		private void UpdateControlForState()
		{
			switch(State)
			{
				case ResultsState.InputNeeded:
					ResultImageLeft.Style = null;
					ResultImageRight.Style = null;
					ResultBox.Style = (FindResource("ResultNone") as System.Windows.Style);
					ResultBox.Text = InputNeededMessage;
					break;
					
				case ResultsState.Processing:
					ResultImageLeft.Style = null;
					ResultImageRight.Style = null;
					ResultBox.Style = (FindResource("ResultNone") as System.Windows.Style);
					ResultBox.Text = ProcessingMessage;
					break;

				case ResultsState.Pass:
					ResultImageLeft.Style = (FindResource("ResultImagePass") as System.Windows.Style);
					ResultImageRight.Style = (FindResource("ResultImagePass") as System.Windows.Style);
					ResultBox.Style = (FindResource("ResultPass") as System.Windows.Style);
					ResultBox.Text = PassedMessage;
					break;

				case ResultsState.Fail:
					ResultImageLeft.Style = (FindResource("ResultImageFail") as System.Windows.Style);
					ResultImageRight.Style = (FindResource("ResultImageFail") as System.Windows.Style);
					ResultBox.Style = (FindResource("ResultFail") as System.Windows.Style);
					ResultBox.Text = FailedMessage;
					break;

				// Reached only by an integer cast to ResultsState that matches none of the four
				// named values.
				default:
					throw new NotImplementedException(String.Format("Unknown state '{0}'", State.ToString()));
			}
		}

		#endregion // Control State
	}
}
