namespace ZALDERIX.Forms.Edit
{
   partial class EditDepreciationItems
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;


      #region Windows Form Designer generated code

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         this.labelDateEntered = new System.Windows.Forms.Label();
         this.dateTimePickerDateEntered = new System.Windows.Forms.DateTimePicker();
         this.labelDepreciationYear = new System.Windows.Forms.Label();
         this.dateTimePickerDepreciationYear = new System.Windows.Forms.DateTimePicker();
         this.labelDescription = new System.Windows.Forms.Label();
         this.textBoxDescription = new System.Windows.Forms.TextBox();
         this.labelCostBasis = new System.Windows.Forms.Label();
         this.decimalTextBoxCostBasis = new ZALDERIX.Forms.CustomControls.DecimalTextBox(this.components);
         this.labelPriorDepreciation = new System.Windows.Forms.Label();
         this.decimalTextBoxPriorDepreciation = new ZALDERIX.Forms.CustomControls.DecimalTextBox(this.components);
         this.labelMethodOfComputing = new System.Windows.Forms.Label();
         this.textBoxMethodOfComputing = new System.Windows.Forms.TextBox();
         this.labelLifeRate = new System.Windows.Forms.Label();
         this.decimalTextBoxLifeRate = new ZALDERIX.Forms.CustomControls.DecimalTextBox(this.components);
         this.labelAmount = new System.Windows.Forms.Label();
         this.decimalTextBoxAmount = new ZALDERIX.Forms.CustomControls.DecimalTextBox(this.components);
         this.labelDateAcquired = new System.Windows.Forms.Label();
         this.dateTimePickerDateAcquired = new System.Windows.Forms.DateTimePicker();
         this.SuspendLayout();
         // 
         // buttonCancel
         // 
         this.buttonCancel.Location = new System.Drawing.Point(197, 271);
         // 
         // buttonSave
         // 
         this.buttonSave.Location = new System.Drawing.Point(116, 271);
         // 
         // labelDateEntered
         // 
         this.labelDateEntered.AutoSize = true;
         this.labelDateEntered.Location = new System.Drawing.Point(12, 15);
         this.labelDateEntered.Name = "labelDateEntered";
         this.labelDateEntered.Size = new System.Drawing.Size(73, 13);
         this.labelDateEntered.TabIndex = 2;
         this.labelDateEntered.Text = "Date &Entered:";
         // 
         // dateTimePickerDateEntered
         // 
         this.dateTimePickerDateEntered.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this.dateTimePickerDateEntered.Location = new System.Drawing.Point(172, 12);
         this.dateTimePickerDateEntered.Name = "dateTimePickerDateEntered";
         this.dateTimePickerDateEntered.Size = new System.Drawing.Size(100, 20);
         this.dateTimePickerDateEntered.TabIndex = 3;
         // 
         // labelDepreciationYear
         // 
         this.labelDepreciationYear.AutoSize = true;
         this.labelDepreciationYear.Location = new System.Drawing.Point(12, 41);
         this.labelDepreciationYear.Name = "labelDepreciationYear";
         this.labelDepreciationYear.Size = new System.Drawing.Size(95, 13);
         this.labelDepreciationYear.TabIndex = 4;
         this.labelDepreciationYear.Text = "Depreciation &Year:";
         // 
         // dateTimePickerDepreciationYear
         // 
         this.dateTimePickerDepreciationYear.CustomFormat = "yyyy";
         this.dateTimePickerDepreciationYear.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
         this.dateTimePickerDepreciationYear.Location = new System.Drawing.Point(172, 38);
         this.dateTimePickerDepreciationYear.Name = "dateTimePickerDepreciationYear";
         this.dateTimePickerDepreciationYear.ShowUpDown = true;
         this.dateTimePickerDepreciationYear.Size = new System.Drawing.Size(51, 20);
         this.dateTimePickerDepreciationYear.TabIndex = 5;
         // 
         // labelDescription
         // 
         this.labelDescription.AutoSize = true;
         this.labelDescription.Location = new System.Drawing.Point(12, 67);
         this.labelDescription.Name = "labelDescription";
         this.labelDescription.Size = new System.Drawing.Size(117, 13);
         this.labelDescription.TabIndex = 6;
         this.labelDescription.Text = "Description of &Property:";
         // 
         // textBoxDescription
         // 
         this.textBoxDescription.Location = new System.Drawing.Point(15, 83);
         this.textBoxDescription.Name = "textBoxDescription";
         this.textBoxDescription.Size = new System.Drawing.Size(257, 20);
         this.textBoxDescription.TabIndex = 7;
         // 
         // labelCostBasis
         // 
         this.labelCostBasis.AutoSize = true;
         this.labelCostBasis.Location = new System.Drawing.Point(12, 138);
         this.labelCostBasis.Name = "labelCostBasis";
         this.labelCostBasis.Size = new System.Drawing.Size(100, 13);
         this.labelCostBasis.TabIndex = 8;
         this.labelCostBasis.Text = "Cost or Other &Basis:";
         // 
         // decimalTextBoxCostBasis
         // 
         this.decimalTextBoxCostBasis.EmptyIfZero = false;
         this.decimalTextBoxCostBasis.Format = "F2";
         this.decimalTextBoxCostBasis.Location = new System.Drawing.Point(197, 135);
         this.decimalTextBoxCostBasis.Name = "decimalTextBoxCostBasis";
         this.decimalTextBoxCostBasis.Size = new System.Drawing.Size(75, 20);
         this.decimalTextBoxCostBasis.TabIndex = 9;
         this.decimalTextBoxCostBasis.Text = "0.00";
         this.decimalTextBoxCostBasis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.decimalTextBoxCostBasis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
         // 
         // labelPriorDepreciation
         // 
         this.labelPriorDepreciation.AutoSize = true;
         this.labelPriorDepreciation.Location = new System.Drawing.Point(12, 164);
         this.labelPriorDepreciation.Name = "labelPriorDepreciation";
         this.labelPriorDepreciation.Size = new System.Drawing.Size(175, 13);
         this.labelPriorDepreciation.TabIndex = 10;
         this.labelPriorDepreciation.Text = "&Depreciation Allowed in Prior Years:";
         // 
         // decimalTextBoxPriorDepreciation
         // 
         this.decimalTextBoxPriorDepreciation.EmptyIfZero = false;
         this.decimalTextBoxPriorDepreciation.Format = "F2";
         this.decimalTextBoxPriorDepreciation.Location = new System.Drawing.Point(197, 161);
         this.decimalTextBoxPriorDepreciation.Name = "decimalTextBoxPriorDepreciation";
         this.decimalTextBoxPriorDepreciation.Size = new System.Drawing.Size(75, 20);
         this.decimalTextBoxPriorDepreciation.TabIndex = 11;
         this.decimalTextBoxPriorDepreciation.Text = "0.00";
         this.decimalTextBoxPriorDepreciation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.decimalTextBoxPriorDepreciation.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
         // 
         // labelMethodOfComputing
         // 
         this.labelMethodOfComputing.AutoSize = true;
         this.labelMethodOfComputing.Location = new System.Drawing.Point(12, 190);
         this.labelMethodOfComputing.Name = "labelMethodOfComputing";
         this.labelMethodOfComputing.Size = new System.Drawing.Size(111, 13);
         this.labelMethodOfComputing.TabIndex = 12;
         this.labelMethodOfComputing.Text = "&Method of Computing:";
         // 
         // textBoxMethodOfComputing
         // 
         this.textBoxMethodOfComputing.Location = new System.Drawing.Point(197, 187);
         this.textBoxMethodOfComputing.Name = "textBoxMethodOfComputing";
         this.textBoxMethodOfComputing.Size = new System.Drawing.Size(51, 20);
         this.textBoxMethodOfComputing.TabIndex = 13;
         // 
         // labelLifeRate
         // 
         this.labelLifeRate.AutoSize = true;
         this.labelLifeRate.Location = new System.Drawing.Point(12, 216);
         this.labelLifeRate.Name = "labelLifeRate";
         this.labelLifeRate.Size = new System.Drawing.Size(65, 13);
         this.labelLifeRate.TabIndex = 14;
         this.labelLifeRate.Text = "&Life or Rate:";
         // 
         // decimalTextBoxLifeRate
         // 
         this.decimalTextBoxLifeRate.EmptyIfZero = false;
         this.decimalTextBoxLifeRate.Format = "F0";
         this.decimalTextBoxLifeRate.Location = new System.Drawing.Point(197, 213);
         this.decimalTextBoxLifeRate.MaxLength = 32767;
         this.decimalTextBoxLifeRate.Name = "decimalTextBoxLifeRate";
         this.decimalTextBoxLifeRate.Size = new System.Drawing.Size(51, 20);
         this.decimalTextBoxLifeRate.TabIndex = 15;
         this.decimalTextBoxLifeRate.Text = "0";
         this.decimalTextBoxLifeRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.decimalTextBoxLifeRate.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
         // 
         // labelAmount
         // 
         this.labelAmount.AutoSize = true;
         this.labelAmount.Location = new System.Drawing.Point(12, 242);
         this.labelAmount.Name = "labelAmount";
         this.labelAmount.Size = new System.Drawing.Size(169, 13);
         this.labelAmount.TabIndex = 16;
         this.labelAmount.Text = "&Amount of Depreciation This Year:";
         // 
         // decimalTextBoxAmount
         // 
         this.decimalTextBoxAmount.EmptyIfZero = false;
         this.decimalTextBoxAmount.Format = "F2";
         this.decimalTextBoxAmount.Location = new System.Drawing.Point(197, 239);
         this.decimalTextBoxAmount.Name = "decimalTextBoxAmount";
         this.decimalTextBoxAmount.Size = new System.Drawing.Size(75, 20);
         this.decimalTextBoxAmount.TabIndex = 17;
         this.decimalTextBoxAmount.Text = "0.00";
         this.decimalTextBoxAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.decimalTextBoxAmount.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
         // 
         // labelDateAcquired
         // 
         this.labelDateAcquired.AutoSize = true;
         this.labelDateAcquired.Location = new System.Drawing.Point(12, 112);
         this.labelDateAcquired.Name = "labelDateAcquired";
         this.labelDateAcquired.Size = new System.Drawing.Size(78, 13);
         this.labelDateAcquired.TabIndex = 18;
         this.labelDateAcquired.Text = "Date Ac&quired:";
         // 
         // dateTimePickerDateAcquired
         // 
         this.dateTimePickerDateAcquired.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this.dateTimePickerDateAcquired.Location = new System.Drawing.Point(172, 109);
         this.dateTimePickerDateAcquired.Name = "dateTimePickerDateAcquired";
         this.dateTimePickerDateAcquired.Size = new System.Drawing.Size(100, 20);
         this.dateTimePickerDateAcquired.TabIndex = 19;
         // 
         // EditDepreciationItems
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(284, 306);
         this.Controls.Add(this.dateTimePickerDateAcquired);
         this.Controls.Add(this.labelDateAcquired);
         this.Controls.Add(this.decimalTextBoxAmount);
         this.Controls.Add(this.labelAmount);
         this.Controls.Add(this.decimalTextBoxLifeRate);
         this.Controls.Add(this.labelLifeRate);
         this.Controls.Add(this.textBoxMethodOfComputing);
         this.Controls.Add(this.labelMethodOfComputing);
         this.Controls.Add(this.decimalTextBoxPriorDepreciation);
         this.Controls.Add(this.labelPriorDepreciation);
         this.Controls.Add(this.decimalTextBoxCostBasis);
         this.Controls.Add(this.labelCostBasis);
         this.Controls.Add(this.textBoxDescription);
         this.Controls.Add(this.labelDescription);
         this.Controls.Add(this.dateTimePickerDepreciationYear);
         this.Controls.Add(this.labelDepreciationYear);
         this.Controls.Add(this.dateTimePickerDateEntered);
         this.Controls.Add(this.labelDateEntered);
         this.Name = "EditDepreciationItems";
         this.Controls.SetChildIndex(this.buttonCancel, 0);
         this.Controls.SetChildIndex(this.buttonSave, 0);
         this.Controls.SetChildIndex(this.labelDateEntered, 0);
         this.Controls.SetChildIndex(this.dateTimePickerDateEntered, 0);
         this.Controls.SetChildIndex(this.labelDepreciationYear, 0);
         this.Controls.SetChildIndex(this.dateTimePickerDepreciationYear, 0);
         this.Controls.SetChildIndex(this.labelDescription, 0);
         this.Controls.SetChildIndex(this.textBoxDescription, 0);
         this.Controls.SetChildIndex(this.labelCostBasis, 0);
         this.Controls.SetChildIndex(this.decimalTextBoxCostBasis, 0);
         this.Controls.SetChildIndex(this.labelPriorDepreciation, 0);
         this.Controls.SetChildIndex(this.decimalTextBoxPriorDepreciation, 0);
         this.Controls.SetChildIndex(this.labelMethodOfComputing, 0);
         this.Controls.SetChildIndex(this.textBoxMethodOfComputing, 0);
         this.Controls.SetChildIndex(this.labelLifeRate, 0);
         this.Controls.SetChildIndex(this.decimalTextBoxLifeRate, 0);
         this.Controls.SetChildIndex(this.labelAmount, 0);
         this.Controls.SetChildIndex(this.decimalTextBoxAmount, 0);
         this.Controls.SetChildIndex(this.labelDateAcquired, 0);
         this.Controls.SetChildIndex(this.dateTimePickerDateAcquired, 0);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.Label labelDateEntered;
      private System.Windows.Forms.DateTimePicker dateTimePickerDateEntered;
      private System.Windows.Forms.Label labelDepreciationYear;
      private System.Windows.Forms.DateTimePicker dateTimePickerDepreciationYear;
      private System.Windows.Forms.Label labelDescription;
      private System.Windows.Forms.TextBox textBoxDescription;
      private System.Windows.Forms.Label labelCostBasis;
      private CustomControls.DecimalTextBox decimalTextBoxCostBasis;
      private System.Windows.Forms.Label labelPriorDepreciation;
      private CustomControls.DecimalTextBox decimalTextBoxPriorDepreciation;
      private System.Windows.Forms.Label labelMethodOfComputing;
      private System.Windows.Forms.TextBox textBoxMethodOfComputing;
      private System.Windows.Forms.Label labelLifeRate;
      private CustomControls.DecimalTextBox decimalTextBoxLifeRate;
      private System.Windows.Forms.Label labelAmount;
      private CustomControls.DecimalTextBox decimalTextBoxAmount;
      private System.Windows.Forms.Label labelDateAcquired;
      private System.Windows.Forms.DateTimePicker dateTimePickerDateAcquired;
	}
}
