/*
 * A button that paints itself with one of four images chosen by its state, and tells the hosting
 * form when the mouse is over a beam that is not gray. The images come from the program's
 * resources when the control is created, and setting State repaints at once. Entering the control
 * switches a non-gray beam to black and reports it blocked to the form through ILaserTarget, using
 * Unit and Beam to identify it. Leaving the control reports it unblocked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ElleTix
{

public class LaserBeam : Button
{
	/// <summary>
	/// LS_GRAY is the starting state, and it is the one state the mouse handlers ignore.
	/// </summary>
	public enum states { LS_GRAY=0, LS_RED, LS_BLACK, LS_GREEN };
	
	private System.ComponentModel.IContainer components = null;

	private Image grayImage;
	private Image redImage;
	private Image blackImage;
	private Image greenImage;
	private states nState;
	private int nUnit;
	private int nBeam;
	private bool bAssigned;
	private bool bComposer;

	protected override void Dispose( bool disposing )
	{
	  if( disposing && (components != null) )
	  {
		components.Dispose();
	  }
	  base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
	  this.components = new System.ComponentModel.Container();
	}
	
	public int Unit
	{
		get {return nUnit;}
		set {nUnit = value;}
	}
	
	public int Beam
	{
		get {return nBeam;}
		set {nBeam = value;}
	}
	
	public bool Assigned
	{
		get {return bAssigned;}
		set {bAssigned = value;}
	}
	
	public Image GrayImage
	{
		get {return grayImage;}
		set {grayImage = value;}
	}

	public Image RedImage
	{
		get {return redImage;}
		set {redImage = value;}
	}
	
	public Image BlackImage
	{
		get {return blackImage;}
		set {blackImage = value;}
	}

	public Image GreenImage
	{
		get {return greenImage;}
		set {greenImage = value;}
	}
	
	public states State
	{
		get {return nState;}
		// Refresh repaints synchronously, so the new image shows as soon as the state is assigned.
		set {nState = value; Refresh();}
	}

	public bool ComposerMode
	{
		get{return bComposer;}
		set{bComposer = value;}
	}

	public LaserBeam()
	{
	  // This call is required by the Windows.Forms Designer.
	  InitializeComponent();
	  nState = states.LS_GRAY;
	}
	
	#region overrides for beam programming mode
	protected override void OnCreateControl()
	{
		// This runs when the window handle is first created, so it overwrites any images assigned
		// earlier through the image properties.
		grayImage = ElleTix.Properties.Resources.HB_Gray_Laser;
		redImage = ElleTix.Properties.Resources.HB_Red_Laser;
		blackImage = ElleTix.Properties.Resources.HB_Black_Laser;
		greenImage = ElleTix.Properties.Resources.HB_Green_Laser;
	}
	
	protected override void OnPaint(PaintEventArgs pe)
	{
		this.SuspendLayout();
		// A drawing failure, such as a null image, is swallowed, which leaves just the white
		// background.
		try
		{
			Rectangle rect = new Rectangle(0,0,this.Width,this.Height);
			// Clearing to white first means transparent areas of the image show white rather than
			// stale pixels.
			pe.Graphics.Clear(Color.White);
			
			switch (nState)
			{
				case states.LS_RED:
					pe.Graphics.DrawImage(redImage, rect);
					break;
				case states.LS_BLACK:
					pe.Graphics.DrawImage(blackImage, rect);
					break;
				case states.LS_GREEN:
					pe.Graphics.DrawImage(greenImage, rect);
					break;
				case states.LS_GRAY:
				// Any value outside the four named states is drawn as gray.
				default:
					pe.Graphics.DrawImage(grayImage, rect);
					break;
			}
		}
		catch{}
		
		this.ResumeLayout();
	}
	
	protected override void OnMouseEnter(EventArgs e)
	{
		// Gray beams are inert; every other state is forced to black while hovered.
		if (nState!=states.LS_GRAY)
		{
			
			nState = states.LS_BLACK;
			// The form must implement ILaserTarget, or the notification is skipped.
			ILaserTarget pTarget = this.FindForm() as ILaserTarget;
			if (pTarget!=null) pTarget.SetMouseBlockedBeam(Unit,Beam,true);
		}
		base.OnMouseEnter(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		// The previous state is not restored here, so the beam stays black until State is set
		// again.
		if (nState!=states.LS_GRAY)
		{
			ILaserTarget pTarget = this.FindForm() as ILaserTarget;
			if (pTarget!=null) pTarget.SetMouseBlockedBeam(Unit,Beam,false);
		}
		base.OnMouseLeave(e);
	}
	#endregion
}
}
