/* Stand-in for the kuaiyong store SDK behind [DllImport("__Internal")]: records the order and answers unpaid (no callback). */
#include <stdio.h>

static char last_order[512];
static int order_count;

void BuyStone(const char *order, float price, const char *gamesver, const char *name, int playerID)
{
    snprintf(last_order, sizeof last_order, "%s|%.2f|%s|%s|%d", order, price, gamesver, name, playerID);
    order_count++;
    printf("[kuaiyong] BuyStone %s (unpaid)\n", last_order);
    fflush(stdout);
}

const char *kuaiyong_last_order(void) { return last_order; }

int kuaiyong_order_count(void) { return order_count; }
