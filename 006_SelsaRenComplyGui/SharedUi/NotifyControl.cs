using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace SelsaRen.Comply.Gui.Shared.Controls
{
    /// <summary>
    /// A part of a notification's message that can be clicked: the characters from Start for Length; Data tells the
    /// handler which link it was.
    /// </summary>
    public class NotificationLink
    {
        public object Data { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }

        public event EventHandler LinkClicked;

        internal void RaiseLinkClicked()
        {
            LinkClicked?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A notification: its message, kind and the links in its text.</summary>
    public class NotificationItem
    {
        public string Message { get; set; }
        public NotificationType NotificationType { get; set; }
        public NotificationLink[] Links { get; set; }
    }

    /// <summary>
    /// The notification bar above a screen: shows one notification at a time
    /// (info, error or progress) with its clickable links, for a number of milliseconds (0: until cleared or replaced),
    /// with a close button where allowed. May be called from any thread.
    /// </summary>
    public class NotifyControl : UserControl
    {
        private const uint DefaultTimeout = 5000;

        private readonly TextBlock m_text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(6, 3, 6, 3), VerticalAlignment = VerticalAlignment.Center };
        private readonly Button m_close = new Button { Content = "x", Width = 20, Margin = new Thickness(3), VerticalAlignment = VerticalAlignment.Center };
        private readonly Border m_border = new Border { BorderThickness = new Thickness(1), Visibility = Visibility.Collapsed };
        private DispatcherTimer m_timer;

        public NotifyControl()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(m_close, Dock.Right);
            panel.Children.Add(m_close);
            panel.Children.Add(m_text);
            m_border.Child = panel;
            Content = m_border;
            m_close.Click += (s, e) => ClearNotifications();
        }

        public NotificationItem CurrentNotification { get; private set; }

        public void ShowInfo(string message, uint millisecondsTimeout = DefaultTimeout)
        {
            ShowNotification(new NotificationItem { Message = message, NotificationType = NotificationType.Info }, millisecondsTimeout);
        }

        public void ShowError(string message, uint millisecondsTimeout = DefaultTimeout)
        {
            ShowNotification(new NotificationItem { Message = message, NotificationType = NotificationType.Error }, millisecondsTimeout);
        }

        public void ShowProgress(string message, uint millisecondsTimeout = DefaultTimeout)
        {
            ShowNotification(new NotificationItem { Message = message, NotificationType = NotificationType.Progress }, millisecondsTimeout, false);
        }

        public void ShowNotification(NotificationItem notification, uint millisecondsTimeout = 0, bool canClose = true)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => ShowNotification(notification, millisecondsTimeout, canClose)));
                return;
            }

            StopTimer();
            CurrentNotification = notification;
            FillText(notification);
            m_close.Visibility = canClose ? Visibility.Visible : Visibility.Collapsed;
            switch (notification.NotificationType)
            {
                case NotificationType.Error:
                    m_border.Background = new SolidColorBrush(Color.FromRgb(0xF8, 0xD7, 0xDA));
                    m_border.BorderBrush = Brushes.IndianRed;
                    break;
                case NotificationType.Progress:
                    m_border.Background = new SolidColorBrush(Color.FromRgb(0xE8, 0xF0, 0xFE));
                    m_border.BorderBrush = Brushes.SteelBlue;
                    break;
                default:
                    m_border.Background = new SolidColorBrush(Color.FromRgb(0xFF, 0xF8, 0xDC));
                    m_border.BorderBrush = Brushes.Goldenrod;
                    break;
            }
            m_border.Visibility = Visibility.Visible;

            if (millisecondsTimeout > 0)
            {
                m_timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(millisecondsTimeout) };
                m_timer.Tick += (s, e) => ClearNotifications();
                m_timer.Start();
            }
        }

        public void ClearNotifications()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(ClearNotifications));
                return;
            }

            StopTimer();
            CurrentNotification = null;
            m_text.Inlines.Clear();
            m_border.Visibility = Visibility.Collapsed;
        }

        private void StopTimer()
        {
            m_timer?.Stop();
            m_timer = null;
        }

        /// <summary>The message as runs, each link's characters as a hyperlink that raises the link's click.</summary>
        private void FillText(NotificationItem notification)
        {
            m_text.Inlines.Clear();
            string message = notification.Message ?? string.Empty;
            int position = 0;
            var links = (notification.Links ?? new NotificationLink[0])
                .Where(l => l.Start >= 0 && l.Length > 0 && l.Start + l.Length <= message.Length)
                .OrderBy(l => l.Start);
            foreach (NotificationLink link in links)
            {
                if (link.Start < position)
                    continue;
                if (link.Start > position)
                    m_text.Inlines.Add(new Run(message.Substring(position, link.Start - position)));
                var hyperlink = new Hyperlink(new Run(message.Substring(link.Start, link.Length)));
                NotificationLink clicked = link;
                hyperlink.Click += (s, e) => clicked.RaiseLinkClicked();
                m_text.Inlines.Add(hyperlink);
                position = link.Start + link.Length;
            }
            if (position < message.Length)
                m_text.Inlines.Add(new Run(message.Substring(position)));
        }
    }
}
