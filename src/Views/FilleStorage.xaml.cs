using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static Admin_Panel_Escrow.Objects.Media;

namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для FilleStorage.xaml
    /// </summary>
    public partial class FilleStorage : Window
    {
        private List<TextBlock> files = new List<TextBlock>();
        public FilleStorage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends one clickable file link. url must be an absolute URI, or the Uri constructor
        /// throws.
        /// </summary>
        internal void AddFile(File file)
        {
            TextBlock newTextBlock = new TextBlock();
            newTextBlock.TextWrapping = TextWrapping.WrapWithOverflow;
            newTextBlock.TextAlignment = TextAlignment.Left;
            newTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            newTextBlock.VerticalAlignment = VerticalAlignment.Top;
            Hyperlink hyperLink = new Hyperlink() { NavigateUri = new Uri(file.url) };
            hyperLink.Inlines.Add(file.name);
            // Opens the link with the shell's default handler and marks the event handled, so the
            // window does not try to navigate itself.
            hyperLink.RequestNavigate += (s, e) => {
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri)); e.Handled = true;
            };
            newTextBlock.Inlines.Add(hyperLink);
            // All blocks sit in one Grid cell, so they are stacked using top margins. Each new
            // block starts at the previous block's top plus its rendered height plus 10. For
            // example, top 0 and height 16 gives the next block a top of 26. Layout is run first,
            // as ActualHeight stays 0 until it has.
            if (files.Count > 0)
            {
                MainGrid.UpdateLayout();
                TextBlock lastBlock = files.Last();
                double offset = lastBlock.ActualHeight + 10;
                newTextBlock.Margin = new Thickness(10, lastBlock.Margin.Top + offset, 10, lastBlock.Margin.Bottom);
            }
            else
            {
                newTextBlock.Margin = new Thickness(10, 0, 10, 0);
            }
            MainGrid.Children.Add(newTextBlock);
            files.Add(newTextBlock);
        }
    }
}
