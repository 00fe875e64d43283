/*
 * Edits the simulation attached to one point, chosen by RTU UID, data type and index, and also
 * lets the user write the point's value directly. The constructor sets each track bar's range from
 * the data type and loads any simulator already registered for the point into the matching group.
 * The three check boxes act as a mutually exclusive mode selector, with each group's inputs
 * enabled only while its box is checked. The automatic OK button either registers a new simulator
 * object with Simul_Manager under a PointData key or removes the existing one. The manual OK
 * button writes a single value through Modbus. After the form closes, the caller can read
 * appliedFlag and simulName.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ARTS_MODIntf;

namespace ModServTCP
{
    public partial class SmulDefineFom : Form
    {
        /// <summary>
        /// Set to true only by the automatic OK path, both when a simulator is created and when one
        /// is removed; the manual OK path leaves it false.
        /// </summary>
        public bool appliedFlag;
        /// <summary>
        /// Stays null unless the automatic OK path runs; it is "" after a removal and the new
        /// simulator's GetName() otherwise.
        /// </summary>
        public String simulName;

		/// <summary>
		/// The track bar ranges must be set before the Set*Data calls, because assigning a
		/// TrackBar.Value outside Minimum..Maximum throws ArgumentOutOfRangeException.
		/// </summary>
		public SmulDefineFom(int _uid, GeneralDef.DataType _dataType, int _index)
        {

            appliedFlag= false;
			uid = _uid;
			dataType = _dataType;
			index = _index;
            // Coils and discrete inputs are limited to 0..1 (MaxDValue), and every other type to
            // 0..65535 (MaxAValue); this bound is reused by both apply handlers.
            if ((_dataType == GeneralDef.DataType.DiscreteInput) || (_dataType == GeneralDef.DataType.Coil))
                maxValue = (int)Constants.MaxDValue;
            else
                maxValue = (int)Constants.MaxAValue;

            InitializeComponent();
            this.Text = "Simulator: RTU UID: " + uid.ToString() + ", " + _dataType.ToString() + ", index: " + _index.ToString();
            randomMinTrackBar.Minimum = (int)Constants.MinValue;
            randomMinTrackBar.Maximum = maxValue;

            randomMaxTrackBar.Minimum = (int)Constants.MinValue;
            randomMaxTrackBar.Maximum = maxValue;

            randomRateTrackBar.Minimum = (int)Constants.MinRate;
            randomRateTrackBar.Maximum = (int)Constants.MaxRate;


            flipflopMinTrackBar.Minimum = (int)Constants.MinValue;
            flipflopMinTrackBar.Maximum = maxValue;

            flipflopMaxTrackBar.Minimum = (int)Constants.MinValue;
            flipflopMaxTrackBar.Maximum = maxValue;

            flipflopRateTrackBar.Minimum = (int)Constants.MinRate;
            flipflopRateTrackBar.Maximum = (int)Constants.MaxRate;


            rampMinTrackBar.Minimum = (int)Constants.MinValue;
            rampMinTrackBar.Maximum = maxValue;

            rampMaxTrackBar.Minimum = (int)Constants.MinValue;
            rampMaxTrackBar.Maximum = maxValue;

            rampRateTrackBar.Minimum = (int)Constants.MinRate;
            rampRateTrackBar.Maximum = (int)Constants.MaxRate;


            manualTrackBar.Minimum = (int)Constants.MinValue;
            manualTrackBar.Maximum = maxValue;


            // Starts with every mode unchecked and its inputs disabled; a stored simulator found
            // below re-enables exactly one group.
            EnableRandom(false);
            EnableFlipFlop(false);
            EnableRamp(false);


            // simData is the lookup key into Simul_Manager; the automatic OK path reuses it to
            // remove the simulator.
            simData.rtuUID = uid;
            simData.pointAddr = index;
            simData.dataType = dataType;

            Obj simObj ;
            // When a simulator already exists, its type chooses which group is filled, and the
            // Set*Data call also checks that group's box. For example, a stored Ramp with (0, 100,
            // 500) checks Ramp and shows min 0, max 100, rate 500.
            if (Simul_Manager.gRef.GetObj(simData, out simObj))
            {
                int param1;
                int param2;
                int param3;
                Simulator.SmulType smulType;
                ((Simulator)simObj).GetSimSetting(out smulType, out param1, out param2, out param3);
                switch (smulType)
                {
                    case Simulator.SmulType.FlipFlop:
                        {
                            SetFlipFlopData(param1, param2, param3);
                        }
                        break;
                    case Simulator.SmulType.Ramp:
                        {
                            SetRampData(param1, param2, param3);
                        }
                        break;
                    case Simulator.SmulType.Random:
                        {
                            SetRandomData(param1, param2, param3);
                        }
                        break;
                }
            }

            int value;
            // Pre-fills the manual box with the point's current value, so pressing OK without
            // editing writes the same value back.
            Modbus.gRef.GetValue(uid, dataType, index, out value);
            manualTextBox.Text = value.ToString();
        }

        /// <summary>
        /// Each Scroll handler copies its track bar's position into the paired text box. The apply
        /// handlers read only the text boxes, so typed values and dragged values are treated the
        /// same way.
        /// </summary>
        private void randomMinTrackBar_Scroll(object sender, EventArgs e)
        {
            randomMinTextox.Text = randomMinTrackBar.Value.ToString() ;
        }

        private void randomMaxTrackBar_Scroll(object sender, EventArgs e)
        {
            randomMaxTextox.Text = randomMaxTrackBar.Value.ToString();
        }

        private void randomRateTrackBar_Scroll(object sender, EventArgs e)
        {
            randomRateTextox.Text = randomRateTrackBar.Value.ToString();
        }

        private void flipflopMinTrackBar_Scroll(object sender, EventArgs e)
        {
            flipflopMinTextox.Text = flipflopMinTrackBar.Value.ToString();
        }

        private void flipflopMaxTrackBar_Scroll(object sender, EventArgs e)
        {
            flipflopMaxTextox.Text = flipflopMaxTrackBar.Value.ToString();
        }

        private void flipflopRateTrackBar_Scroll(object sender, EventArgs e)
        {
            flipflopRateTextox.Text = flipflopRateTrackBar.Value.ToString();
        }

        private void rampMinTrackBar_Scroll(object sender, EventArgs e)
        {
            rampMinTextox.Text = rampMinTrackBar.Value.ToString();
        }

        private void rampMaxTrackBar_Scroll(object sender, EventArgs e)
        {
            rampMaxTextox.Text = rampMaxTrackBar.Value.ToString();
        }

        private void rampRateTrackBar_Scroll(object sender, EventArgs e)
        {
            rampRateTextox.Text = rampRateTrackBar.Value.ToString();
        }

        /// <summary>
        /// The text boxes are set explicitly because assigning TrackBar.Value in code does not
        /// raise Scroll. A value outside the bar's range throws at the Value assignment, after the
        /// text has already been written.
        /// </summary>
        private void SetRandomData(int _min, int _max, int _rate)
        {
            EnableRandom(true);

            randomMinTextox.Text = _min.ToString();
            randomMaxTextox.Text = _max.ToString();
            randomRateTextox.Text = _rate.ToString();

            randomMinTrackBar.Value = _min;
            randomMaxTrackBar.Value = _max;
            randomRateTrackBar.Value = _rate;
        }

        private void SetFlipFlopData(int _min, int _max, int _rate)
        {
            EnableFlipFlop(true);

            flipflopMinTextox.Text = _min.ToString();
            flipflopMaxTextox.Text = _max.ToString();
            flipflopRateTextox.Text = _rate.ToString();

            flipflopMinTrackBar.Value = _min;
            flipflopMaxTrackBar.Value = _max;
            flipflopRateTrackBar.Value = _rate;
        }

        private void SetRampData(int _min, int _max, int _rate)
        {
            EnableRamp(true);

            rampMinTextox.Text = _min.ToString();
            rampMaxTextox.Text = _max.ToString();
            rampRateTextox.Text = _rate.ToString();

            rampMinTrackBar.Value = _min;  
            rampMaxTrackBar.Value = _max;
            rampRateTrackBar.Value = _rate;
        }


        /// <summary>
        /// Assigning Checked raises CheckedChanged only when the state actually changes. This is
        /// why calling this method from the check box handlers does not loop.
        /// </summary>
        private void EnableRandom(bool _entSts)
        {
            randomCheckBox.Checked = _entSts;

            randomMinTextox.Enabled = _entSts;
            randomMaxTextox.Enabled = _entSts;
            randomRateTextox.Enabled = _entSts;


            randomMinTrackBar.Enabled = _entSts;
            randomMaxTrackBar.Enabled = _entSts;
            randomRateTrackBar.Enabled = _entSts;
        }

        private void EnableFlipFlop(bool _entSts)
        {
            flipFlopCheckBox.Checked = _entSts;

            flipflopMinTextox.Enabled = _entSts;
            flipflopMaxTextox.Enabled = _entSts;
            flipflopRateTextox.Enabled = _entSts;


            flipflopMinTrackBar.Enabled = _entSts;
            flipflopMaxTrackBar.Enabled = _entSts;
            flipflopRateTrackBar.Enabled = _entSts;

        }

        private void EnableRamp(bool _entSts)
        {
            rampCheckBox.Checked = _entSts;

            rampMinTextox.Enabled = _entSts;
            rampMaxTextox.Enabled = _entSts;
            rampRateTextox.Enabled = _entSts;


            rampMinTrackBar.Enabled = _entSts;
            rampMaxTrackBar.Enabled = _entSts;
            rampRateTrackBar.Enabled = _entSts;
        }

        /// <summary>
        /// Keeps at most one mode checked. Checking one box calls the other Enable methods with
        /// false, which clear those boxes and disable their inputs. Unchecking a box disables only
        /// its own group.
        /// </summary>
        private void randomCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (randomCheckBox.Checked)
            {
                EnableRandom(true);
                EnableFlipFlop(false);
                EnableRamp(false);
            }
            else
            {
                EnableRandom(false); 
            }

            
        }

        private void flipFlopCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (flipFlopCheckBox.Checked)
            {
                EnableFlipFlop(true);
                EnableRandom(false);
                EnableRamp(false);
            }
            else
            {
                EnableFlipFlop(false); 
            }

            
        }

        private void rampCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (rampCheckBox.Checked)
            {
                EnableRamp(true);
                EnableRandom(false);
                EnableFlipFlop(false);
            }
            else
            {
                EnableRamp(false); 
            }

            
        }

        /// <summary>
        /// Applies the manual value. Any exception is caught by the bare catch and reported as a
        /// generic error, including a parse failure on empty or non-numeric text and any failure
        /// from SetValue. For a coil (maxValue 1), "2" is rejected by the first check, while "1" is
        /// written and the form closes.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            try
            {
                int value = int.Parse(manualTextBox.Text);
                // The bound is inclusive: a value equal to maxValue is accepted.
                if (value > maxValue)
                {
                    MessageBox.Show("Error in value, value should be less than " + maxValue.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (value < (int)Constants.MinValue)
                {
                    MessageBox.Show("Error in value, value should be greater than " + ((int)Constants.MinValue).ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Close runs only after SetValue returns, so a failed write leaves the form open
                // with the error shown.
                Modbus.gRef.SetValue(uid,dataType,index,value);
                Close();
            }
            catch
            {
                MessageBox.Show("Error in value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void manualTrackBar_Scroll(object sender, EventArgs e)
        {
            manualTextBox.Text = manualTrackBar.Value.ToString();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the automatic OK button. It reads the parameters of whichever mode is checked;
        /// because the check boxes are mutually exclusive, the order of the if chain only matters
        /// if that rule is broken. When no mode is checked, the point's simulator is removed
        /// instead.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int min;
            int max;
            int rate;
            Simulator.SmulType newSim;

            // A parse failure stops the method before any validation or registration, so
            // Simul_Manager is left unchanged.
            if (randomCheckBox.Checked)
            {
                try
                {
                    min = int.Parse(randomMinTextox.Text);
                    max = int.Parse(randomMaxTextox.Text);
                    rate = int.Parse(randomRateTextox.Text);
                    newSim = Simulator.SmulType.Random;

                }
                catch
                {
                    MessageBox.Show("Error in random parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (flipFlopCheckBox.Checked)
            {
                try
                {
                    min = int.Parse(flipflopMinTextox.Text);
                    max = int.Parse(flipflopMaxTextox.Text);
                    rate = int.Parse(flipflopRateTextox.Text);
                    newSim = Simulator.SmulType.FlipFlop;

                }
                catch
                {
                    MessageBox.Show("Error in flip-flop parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (rampCheckBox.Checked)
            {
                try
                {
                    min = int.Parse(rampMinTextox.Text);
                    max = int.Parse(rampMaxTextox.Text);
                    rate = int.Parse(rampRateTextox.Text);
                    newSim = Simulator.SmulType.Ramp;

                }
                catch
                {
                    MessageBox.Show("Error in ramp parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // Unchecking every mode and pressing OK clears the simulation and still reports it
                // as applied, with an empty name.
                Simul_Manager.gRef.RemoveObj(simData);
                appliedFlag = true;
                simulName = "";
                Close();
                return;
            }


            // The checks run in order and only the first failure is shown; the form stays open so
            // the user can correct the input. For example, min 100 and max 50 fails here, while
            // min 0, max 100 and rate 5 passes the range checks and fails on the rate. For a coil,
            // min 0 and max 1 is the only pair that passes every check.
            if (min >= max)
            {
                MessageBox.Show("Error: Max should be greater than Min", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((min < (int)Constants.MinValue) || (max < (int)Constants.MinValue))
            {
                MessageBox.Show("Error: Max and Min should be greater than " + ((int)Constants.MinValue).ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((min > maxValue) || (max > maxValue))
            {
                MessageBox.Show("Error: Max and Min should be less than " + maxValue.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((rate < (int)Constants.MinRate) || (rate > (int)Constants.MaxRate))
            {
                MessageBox.Show("Error: Rate should be at least " + ((int)Constants.MinRate).ToString() + " and less than " + ((int)Constants.MaxRate).ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // PointData can be filled field by field without new, which means it is a struct;
                // it becomes the key under which SetObj stores the simulator.
                PointData pointData ;
                Simulator simulObj ;
                int simId;
                switch (newSim)
                {
                    case Simulator.SmulType.FlipFlop:
                        {
                            simulObj = new Simul_FlipFlop(min, max, rate, out simId);
                        }
                        break;
                    case Simulator.SmulType.Ramp:
                        {
                            simulObj = new Simul_Ramp(min, max, rate, out simId);
                        }
                        break;

                    case Simulator.SmulType.Random:
                        {
                            simulObj = new Simul_Random(min, max, rate, out simId);
                        }
                        break;
                    // On this path newSim is always one of the three cases. The default branch
                    // also lets the compiler treat simulObj as assigned wherever SetObj is
                    // reached.
                    default:
                        return;
                }

                // Create a new Obj of the above type
                // pass it min, max, rate
                // Assign it to a PointData

                pointData.dataType = dataType;
                pointData.pointAddr = index;
                pointData.rtuUID = uid;
                // Registers the new simulator under this point's key. The previous setting is not
                // explicitly removed first.
                Simul_Manager.gRef.SetObj(pointData, simulObj);

                appliedFlag = true;
                // The name is taken from the object that was just registered, so the caller sees
                // the new simulator's own description.
                simulName = simulObj.GetName();
                Close();
            }

        }


        /// <summary>
        /// These values serve both as track bar ranges and as validation bounds. Rate is limited to
        /// 10..65535, matching the "Rate (ms)" label, and values start at 0 for every data type.
        /// </summary>
        public enum Constants
        {
            MinRate = 10,
            MinValue = 0,
            MaxDValue = 1,
            MaxAValue = 65535,
            MaxRate = 65535,

        }
        /// <summary>
        /// uid, dataType and index identify the point for Modbus.gRef and for the simulation key.
        /// They are fixed in the constructor and never change afterward.
        /// </summary>
        private int uid;
        private GeneralDef.DataType dataType;
        private int index;
        private PointData simData;
        /// <summary>
        /// Holds either 1 or 65535, depending on the data type. It is the shared upper bound for
        /// every value track bar and for both apply checks.
        /// </summary>
        private int maxValue;



    }
}
