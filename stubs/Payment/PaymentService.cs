// Payment stand-in: a billing service that takes no money. Every order answers "unpaid" unless a test's own call sets PaymentService.TestAnswer.
using System;
using System.Collections.Generic;

namespace Payment
{
    public enum PayStatus
    {
        Unpaid,
        Paid
    }

    public class PayOrder
    {
        public string OrderID;
        public int GoodID;
        public float Price;
        /// <summary>
        /// The pay channel the player chose (1 AliPay, 2 WeChat pay, 3 AiPay).
        /// </summary>
        public int Channel;
    }

    public class PayResult
    {
        public string OrderID;
        public PayStatus Status;

        public bool IsPaid
        {
            get { return Status == PayStatus.Paid; }
        }
    }

    public static class PaymentService
    {
        /// <summary>
        /// Only tests set this; null means every order stays unpaid.
        /// </summary>
        public static PayStatus? TestAnswer;

        private static readonly Dictionary<string, PayStatus> Orders = new Dictionary<string, PayStatus>();
        private static int _nextOrder;

        public static PayOrder CreateOrder(int goodID, float price, int channel)
        {
            _nextOrder++;
            string id = string.Format("ORDER{0:yyyyMMddHHmmss}{1:D4}", DateTime.UtcNow, _nextOrder);
            lock (Orders)
            {
                Orders[id] = PayStatus.Unpaid;
            }
            return new PayOrder { OrderID = id, GoodID = goodID, Price = price, Channel = channel };
        }

        /// <summary>
        /// Asks the player to pay the order.
        /// </summary>
        public static PayResult Pay(PayOrder order)
        {
            PayStatus status = TestAnswer ?? PayStatus.Unpaid;
            lock (Orders)
            {
                Orders[order.OrderID] = status;
            }
            return new PayResult { OrderID = order.OrderID, Status = status };
        }

        /// <summary>
        /// Whether the service made this order.
        /// </summary>
        public static bool Issued(string orderID)
        {
            lock (Orders)
            {
                return Orders.ContainsKey(orderID);
            }
        }

        /// <summary>
        /// The state of an order made earlier; an unknown order is unpaid.
        /// </summary>
        public static PayResult Query(string orderID)
        {
            PayStatus status;
            lock (Orders)
            {
                if (!Orders.TryGetValue(orderID, out status))
                {
                    status = TestAnswer ?? PayStatus.Unpaid;
                }
            }
            return new PayResult { OrderID = orderID, Status = status };
        }
    }
}
