/*
 * While open, spins the ray image by one degree per frame and pulses its colour. The colour comes
 * from phase-shifted sine waves.
 */
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.ViewModels;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Infrastructure;

public class TestScreenViewModel : GuiWidgetViewModel
{
	public Image			  		m_rayImage;
	
	private float			 		m_angle;
	
	private float 					m_r, m_g, m_b;
	private float					m_color;
	
	public TestScreenViewModel ()
	{
	}
	
	[Inject]
	private MhlAmfTestDataContext DataContext               { get; set; }
	
	[Inject]
	protected IGameLogic GameLogic                 { get; set; }
	
	[Inject]
	private IContextSalesHelper SalesHelper                 { get; set; }	
	
	[Inject]
	private IGuiIconsService IconsService                 { get; set; }
	
	protected override void OnAwake ()
	{

	}
	
	private void OnToggleTestScreen ()
	{
		if (IsOpen)
		{
			Close();
		}
		else
		{
			Open ();
		}
	}
	
	private void Update()
	{
		if (IsOpen)
		{
			m_rayImage.transform.Rotate(0, 0, 1);
			
			// The phase advances 4 radians per second and wraps at 2π, so one colour cycle takes
			// about 1.57 seconds.
			m_color += Time.deltaTime * 4f;
			if (m_color > 2.0f * Mathf.PI)
			{
				m_color -= 2.0f * Mathf.PI;
			}
			m_r = (1.0f + Mathf.Sin(m_color)) * 0.5f;
			m_g = (1.0f + Mathf.Sin(m_color + Mathf.PI * 0.5f)) * 0.5f;
			m_b = (1.0f + Mathf.Sin(m_color - Mathf.PI * 0.5f)) * 0.5f;
			
			// Each channel is remapped from 0..1 into 0.5..1, so the image never drops below half
			// brightness.
			m_r = 0.5f + m_r * 0.5f;
			m_g = 0.5f + m_g * 0.5f;
			m_b = 0.5f + m_b * 0.5f;
			
			// Red stays at full, so only green and blue follow the sine waves.
			m_rayImage.color = new Color(1.0f, m_g, m_b, 1.0f);
		}
	}
}
