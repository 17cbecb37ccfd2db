/*
 * Replays a Storyboard every time the Content of a ContentControl or ContentPresenter changes.
 * Setting the attached property runs the change callback, which subscribes one static handler to
 * that element's Content property. The handler reads the storyboard back from the element and
 * starts it there.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ZALDERIX.UX.Extensions
{
  /// <summary>
  /// Extensions that provide rich behavior for a ContentPresenter
  /// </summary>
  public static class ContentPresenterExtensions
  {
    public static readonly DependencyProperty ContentChangedAnimationProperty =
      DependencyProperty.RegisterAttached("ContentChangedAnimation", typeof(Storyboard), typeof(ContentPresenterExtensions),
        new PropertyMetadata(ContentChangedAnimationPropertyChangedCallback));

    /// <summary>
    /// Set the content changed animation
    /// </summary>
    public static void SetContentChangedAnimation(DependencyObject element, Storyboard value)
    {
      element.SetValue(ContentChangedAnimationProperty, value);
    }

    /// <summary>
    /// Get the content changed animation
    /// </summary>
    public static Storyboard GetContentChangedAnimation(DependencyObject element)
    {
      return (Storyboard)element.GetValue(ContentChangedAnimationProperty);
    }

    private static void ContentChangedAnimationPropertyChangedCallback(DependencyObject element, DependencyPropertyChangedEventArgs args)
    {
      // Figure out whether we're dealing with a content control or a presenter
      FrameworkElement fe;
      DependencyPropertyDescriptor dpd;
      if (element is ContentControl cc)
      {
        fe = cc;
        dpd = DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty, typeof(ContentControl));
      }
      else if (element is ContentPresenter cp)
      {
        fe = cp;
        dpd = DependencyPropertyDescriptor.FromProperty(ContentPresenter.ContentProperty, typeof(ContentPresenter));
      }
      else
      {
        // The check runs each time the property value changes, so an unsupported element fails as
        // soon as the storyboard is assigned.
        throw new Exception("ContentChangedAnimation can only be applied to a ContentPresenter or a ContentControl");
      }

      // Removing before adding keeps a single subscription per element, so assigning a new
      // storyboard later does not make each content change start the animation twice.
      dpd.RemoveValueChanged(fe, ContentChangedHandler);
      dpd.AddValueChanged(fe, ContentChangedHandler);
    }

    private static void ContentChangedHandler(object sender, EventArgs args)
    {
      FrameworkElement fe = (FrameworkElement)sender;
      // The storyboard is read when the content changes, so the value set most recently on the
      // element is the one played.
      GetContentChangedAnimation(fe).Begin(fe);
    }
  }
}
