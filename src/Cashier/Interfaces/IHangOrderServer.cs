/*
 * Keeps held orders: hangs one from a string, picks one up by id, lists them all, deletes one, or
 * clears everything.
 */
using Cashier.Model.DbEntity;
using System.Collections.Generic;

namespace Cashier.Interfaces;

public interface IHangOrderServer
{
    pos_hangOrder_info HangOrder(string one);

    pos_hangOrder_info PickUpOrder(long id);

    List<pos_hangOrder_info> GetAllOrder();

    bool ClearAll();

    bool DelteOne(long id);
}
