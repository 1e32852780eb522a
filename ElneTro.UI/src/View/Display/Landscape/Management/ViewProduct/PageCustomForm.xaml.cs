/*
 * Manages customisations and their values. Each handler creates a fresh ServiceCustom, makes its
 * change, then reloads listViewCustom.ItemsSource from ServiceCustom().Get() so the list shows the
 * service's current state. _customSelected holds the customisation that new values are added to.
 * It is set when the list selection changes or when a row's text box gains focus, and it controls
 * both the label and the visibility of btnCustomValueAdd. Back restores _lastFrame into
 * _parentFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.View.Display.Landscape.Management.ViewProduct
{
    /// <summary>
    /// Logique d'interaction pour PageCustomForm.xaml
    /// </summary>
    public partial class PageCustomForm : Page
    {
        /// <summary>
        /// The frame hosting this page and the content it showed before, put back by the Back
        /// button.
        /// </summary>
        public Frame _parentFrame;
        public object _lastFrame;
        private Category _category;
        /// <summary>
        /// Stays set across list reloads, because only a confirmed delete clears it.
        /// </summary>
        private Custom _customSelected = null;
        private object _order;
        private string _search;

        public PageCustomForm(Frame parentFrame, object lastFrame, Category category, object order, string search)
        {
            InitializeComponent();

            _parentFrame = parentFrame;
            _lastFrame = lastFrame;
            _category = category;
            _order = order;
            _search = search;

            var data = new ServiceCustom().Get();

            // force checked
            foreach (var d in data.Select(c => {
                c.IsSelected = true;
                return c;
            }).ToList())
            {

            }

            listViewCustom.ItemsSource = data;
        }

        #region Custom

        private void BtnCustomBack_Click(object sender, RoutedEventArgs e)
        {
            _parentFrame.Content = _lastFrame;
        }

        private void BtnCustomAdd_Click(object sender, RoutedEventArgs e)
        {
            // An empty title silently does nothing; no message is shown.
            if (!string.IsNullOrEmpty(CustomTitle.Text))
            {
                var item = new Custom()
                {
                    Name = CustomTitle.Text,
                    CustomValueList = new List<CustomValue>()
                };

                item = new ServiceCustom().Add(item);

                // reset controls to default state
                CustomTitle.Text = string.Empty;

                listViewCustom.ItemsSource = new ServiceCustom().Get();
            }
        }

        private void BtnCustomDelete_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Etes vous sûr de vouloir supprimer cette personnalisation ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Here the button's Tag holds an id, converted to int; Convert.ToInt32 turns a
                // null Tag into 0 and throws on non-numeric text.
                new ServiceCustom().Delete(Convert.ToInt32(((Button)sender).Tag));

                listViewCustom.ItemsSource = new ServiceCustom().Get();

                // Clearing the selection and resetting the label means a later value add shows the
                // "choose a customisation" message rather than targeting the deleted entry.
                _customSelected = null;

                btnCustomValueAdd.Content = "Ajouter à la personnalisation";
            }
        }

        private void BtnCustomUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Unlike delete, this Tag carries the whole Custom object, so the edits bound to that
            // row are what get sent.
            new ServiceCustom().Update(((Button)sender).Tag as Custom);
            listViewCustom.ItemsSource = new ServiceCustom().Get();

            MessageBox.Show("La personnalisation a bien été mise à jour.");
        }

        private void BtnCustomValueAdd_Click(object sender, RoutedEventArgs e)
        {
            var name = CustomValueName.Text;
            var desc = CustomValueDesc.Text;

            // The description may be empty; only the name and a selected customisation are
            // required.
            if (!string.IsNullOrEmpty(name) && _customSelected != null)
            {
                var customId = _customSelected.Id;

                var service = new ServiceCustom();
                service.AddCustomValue(customId, name, desc);

                listViewCustom.ItemsSource = new ServiceCustom().Get();

                // Reselects by Id within the reloaded list, so the selected item belongs to the
                // new source rather than being the object held before the reload.
                listViewCustom.SelectedValue = (listViewCustom.ItemsSource as List<Custom>).Where(m => m.Id == customId).FirstOrDefault();
            }
            else
            {
                // The name is checked first, so an empty name with no selection reports the
                // missing name.
                if(string.IsNullOrEmpty(name))
                {
                    MessageBox.Show("Merci de donner un nom à la valeur.");
                }
                else
                {
                    MessageBox.Show("Merci d'indiquer à quelle personnalisation vous souhaitez rajouter cette valeur.");
                }
            }
        }

        private void ListViewCustom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listViewCustom.SelectedValue is Custom)
            {
                _customSelected = listViewCustom.SelectedValue as Custom;

                btnCustomValueAdd.Content = string.Format("Ajouter à la personnalisation \"{0}\"", _customSelected.Name);
                btnCustomValueAdd.Visibility = Visibility.Visible;
            }
            else
            {
                // When the selection becomes something other than a Custom, such as nothing after
                // a reload, the previous target and label are kept; the button is hidden only if
                // no customisation has been chosen yet.
                if (_customSelected == null)
                {
                    btnCustomValueAdd.Visibility = Visibility.Hidden;
                }
            }
        }

        private void BtnCustomValueDelete_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Etes vous sûr de vouloir supprimer cette valeur de la personnalisation ?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The Tag carries the CustomValue; its CustomId and Id together identify the value
                // to remove.
                var data = ((Button)sender).Tag as CustomValue;

                if (data != null)
                {
                    new ServiceCustom().DeleteCustomValue(data.CustomId, data.Id);
                    listViewCustom.ItemsSource = new ServiceCustom().Get();
                }
            }
        }

        /// <summary>
        /// Focusing a text box inside a row selects that row's customisation through the box's Tag,
        /// then applies the same label and visibility rules as the selection handler.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var custom = (sender as TextBox).Tag as Custom;
            listViewCustom.SelectedValue = custom;

            if (custom != null)
            {
                _customSelected = listViewCustom.SelectedValue as Custom;

                btnCustomValueAdd.Content = string.Format("Ajouter à la personnalisation \"{0}\"", _customSelected.Name);
                btnCustomValueAdd.Visibility = Visibility.Visible;
            }
            else
            {
                if (_customSelected == null)
                {
                    btnCustomValueAdd.Visibility = Visibility.Hidden;
                }
            }
        }

        #endregion
    }
}
