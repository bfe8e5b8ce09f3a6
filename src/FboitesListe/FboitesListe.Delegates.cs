/*
 * Seven public event delegate types for list handling, each receiving the sender object.
 */
using Microsoft.WindowsCE.Forms;

namespace FboitesListe;

/// <summary>
/// This signature, TItemSelect and TSuppAppui all carry two separate positions, PosItemFic and
/// PosItemListview.
/// </summary>
public delegate void TEnterEscAppui(object Sender, int PosItemFic, int PosItemListview);
public delegate void THeaderClick(object Sender, int Colonne);
public delegate void TItemSelect(object Sender, int PosItemFic, int PosItemListview);
/// <summary>
/// TListeEnter and TListeLeave pass an item count, NbItems.
/// </summary>
public delegate void TListeEnter(object Sender, int NbItems);
public delegate void TListeLeave(object Sender, int NbItems);
public delegate void TListeVide(object Sender);
public delegate void TSuppAppui(object Sender, int PosItemFic, int PosItemListview);
