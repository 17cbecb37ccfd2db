/*
 * Base modal dialog for viewing, creating or editing a record, closed through Save or Cancel. The
 * constructors set the mode, caption, icon and record, create a Deltafyer and default DialogResult
 * to Cancel. Save calls SaveFields unless the mode is Readonly, then closes with OK. On closing,
 * the FormClosing handler asks for confirmation when Deltafyer.Compare returns true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALDERIX.Data;

using ZALDERIX.Properties;

namespace ZALDERIX.Forms.Edit;

public partial class EditBase : Form
{
    /// <summary>Required designer variable.</summary>
    private IContainer components;

    public string Text;

    protected Button buttonCancel;

    protected Button buttonSave;

    /// <summary>
    /// Reads and writes the form's title through base.Text, because the public Text field hides the
    /// inherited property.
    /// </summary>
    public string Caption
    {
        get => base.Text;
        set => base.Text = value;
    }

    public EntryMode Mode { get; }

    public object? Record { get; protected set; }

    protected Deltafyer Deltafyer { get; }

    public ZALDERIX.Data.DataContextBuilder? DataContextBuilder { get; set; }

    public EditBase()
        : this(mode: EntryMode.Readonly, "EditBase", null)
    {
    }

    protected EditBase(EntryMode mode, string caption, Icon? icon)
    {
        InitializeComponent();

        Deltafyer = new();

        // Defaults to Cancel, so closing by the title bar or Escape counts as a discard and
        // reaches the confirmation check.
        DialogResult = DialogResult.Cancel;
        this.Mode = mode;
        this.Record = null;
        base.Text = caption;
        // Keeps the designer's icon when no icon is given.
        this.Icon = icon ?? this.Icon;
        FormClosing += OnFormClosingEventHandler;
    }

    public EditBase(EntryMode mode, ref object record, string caption, Icon? icon)
        : this(mode, caption, icon)
    {
        // Only Edit needs a record; Readonly and New accept null.
        if (mode == EntryMode.Edit && record is null)
        {
            throw new ArgumentNullException(nameof(record), "record cannot be null while mode is Edit");
        }

        this.Record = record;
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
        if (Mode != EntryMode.Readonly)
        {
            SaveFields();
        }

        DialogResult = DialogResult.OK;
        Close();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    protected virtual void OnFormClosingEventHandler(object? sender, FormClosingEventArgs args)
    {
        // Prompts only for a cancelled, editable dialog; closing through Save sets DialogResult to
        // OK and skips the prompt.
        if (Deltafyer.Compare() == true && Mode != EntryMode.Readonly && DialogResult == DialogResult.Cancel)
        {
            DialogResult answer = MessageBox.Show(
                "Are you sure you want to discard your changes?",
                caption: Caption,
                buttons: MessageBoxButtons.OKCancel,
                icon: MessageBoxIcon.Warning);
            if (answer == DialogResult.Cancel)
            {
                // Cancelling the event keeps the dialog open with its edits.
                args.Cancel = true;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        buttonCancel = new Button();
        buttonSave = new Button();
        SuspendLayout();

        // buttonCancel
        buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(283, 290);
        buttonCancel.Margin = new Padding(2);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(75, 23);
        buttonCancel.TabIndex = 0;
        buttonCancel.Text = "&Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += buttonCancel_Click;

        // buttonSave
        buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonSave.Image = Resources.Checkmark_16x;
        buttonSave.Location = new Point(205, 290);
        buttonSave.Margin = new Padding(2);
        buttonSave.Name = "buttonSave";
        buttonSave.Size = new Size(75, 23);
        buttonSave.TabIndex = 1;
        buttonSave.Text = "&Save";
        buttonSave.TextImageRelation = TextImageRelation.ImageBeforeText;
        buttonSave.UseVisualStyleBackColor = true;
        buttonSave.Click += buttonSave_Click;

        // EditTemplate
        AcceptButton = buttonSave;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new Size(364, 319);
        Controls.Add(buttonSave);
        Controls.Add(buttonCancel);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Margin = new Padding(2);
        MaximizeBox = false;
        MinimizeBox = false;

        Name = "EditTemplate";
        StartPosition = FormStartPosition.CenterScreen;
        ResumeLayout(false);
    }

    #endregion
}

;
